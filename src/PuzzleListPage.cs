/*
 * Builds the puzzle menu screen. It walks every game in visible order, adds a header row whenever
 * the puzzle set differs from the previous game's, and adds one content row per game. It then
 * appends a header and one link row per entry in OtherGame.OtherGames, and hands the whole list to
 * a PuzzleListView added to the page layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;

namespace ParksSeasons
{
    [Activity(Label="Puzzle List", ScreenOrientation = ScreenOrientation.Portrait)]
    class PuzzleListPage : CustomActivity
    {
        public PuzzleListPage()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PuzzleList);

            var layout = FindViewById<LinearLayout>(Resource.Id.MainViewLayout);

            var menuData = new List<PuzzleListView.IMenuItemsType>();

            // Starts at -1 so the first game always gets a header, unless its set number is -1.
            // For example, sets 0, 0, 1 give header 0, game, game, header 1, game. A set split
            // across non-adjacent games would get a second header.
            int currentPuzzleSet = -1;
            // Shows every game, in visible order.
            for (int i = 0; i < System.Enum.GetValues(typeof(GameType)).Length; i++)
            {
                var gameType = GameTypeHelper.GetGameByVisibleIndex(i);
                var info = new GameTypeInfo(gameType);

                var puzzleSet = GameTypeHelper.GetGameTypePuzzleSet(gameType);
                if (puzzleSet != currentPuzzleSet)
                {
                    currentPuzzleSet = puzzleSet;
                    menuData.Add(new PuzzleListView.MenuHeaderItem(GameTypeHelper.GetPuzzleSetName(currentPuzzleSet)));
                }

                menuData.Add(new PuzzleListView.MenuContentItem(info.GameType, info.GameName, info.GameDescription, GameTypeHelper.GetGameImage(gameType)));
            }

            menuData.Add(new PuzzleListView.MenuHeaderItem("•• Our free games ••"));
            for (int i = 0; i < OtherGame.OtherGames.Count; i++)
            {
                var otherGame = OtherGame.OtherGameAtIndex(i);
                menuData.Add(new PuzzleListView.MenuContentLink(otherGame.Name, otherGame.ShortDescription, otherGame.AppIcon, otherGame));
            }

            var listView = new PuzzleListView(this, menuData);

            // Sizes the list to the full screen width and height reported by SizeHelper.
            var layoutParams = new RelativeLayout.LayoutParams(SizeHelper.ScreenWidth, SizeHelper.ScreenHeight);
            layoutParams.TopMargin = 0;
            listView.LayoutParameters = layoutParams;
            layout.AddView(listView);
        }
    }
}
