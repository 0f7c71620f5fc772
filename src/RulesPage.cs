/*
 * Shows the rules for one game. OnCreate reads the game type and optional override file names from
 * the launching intent, then loads the rule lines and an optional image file name. It builds a
 * title bar, an image strip when an image name came back, and a list of the lines. Tapping a line
 * that starts with "Rules/" opens another rules page for the file named before that line's first
 * colon.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace ParksSeasons
{
    [Activity(Label = "Rules Page", ScreenOrientation = ScreenOrientation.Portrait)]
    class RulesPage : CustomActivity
    {
        private RulesListView rulesListView;
        private RulesImageListView imageTableView;
        private string[] rulesLines;
        private string rulesImageFileName;
        private GameType gameType;

        public RulesPage()
        {
        }

        /// <summary>
        /// Optional file names read from the intent extras and passed on to
        /// RulesHelper.LoadRuleLines. GetString returns null for any key the launcher did not set.
        /// </summary>
        private string overrideTextFile;
        private string overrideImageFile;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var extras = Intent.Extras;
            gameType = (GameType)extras.GetInt("GameType");
            overrideTextFile = extras.GetString("overrideTextFile");
            overrideImageFile = extras.GetString("overrideImageFile");

            Title = GameTypeHelper.GetGameName(gameType, false);

            Helpers.SetFullScreen(this);

            // Must run before InitializePage, which reads both rulesLines and the
            // rulesImageFileName set through the out parameter.
            rulesLines = RulesHelper.LoadRuleLines(gameType, out rulesImageFileName, overrideTextFile, overrideImageFile);
            InitializePage();

            base.OnCreate(savedInstanceState);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            rulesListView.Dispose();
            rulesListView = null;
        }

        private void InitializePage()
        {
            SetContentView(Resource.Layout.RulesPage);

            var layout = FindViewById<LinearLayout>(Resource.Id.MainView);
            var titleBar = new TitleBar(this, Title, true);
            titleBar.Icon = GameTypeHelper.GetGameImage(gameType);
            layout.AddView(titleBar);

            if (!string.IsNullOrEmpty(rulesImageFileName))
            {
                imageTableView = new RulesImageListView(this, rulesImageFileName);
                imageTableView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.RulesImageCellSize);
                layout.AddView(imageTableView);
            }

            rulesListView = new RulesListView(this, rulesLines);
            rulesListView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            rulesListView.ItemClick += rulesListView_ItemClick;
            layout.AddView(rulesListView);
        }

        void rulesListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes rulesLines directly, which holds because the list view was built
            // from this same array.
            var text = rulesLines[e.Position];

            if (text.StartsWith("Rules/"))
            {
                // Keeps the text before the first colon as the file to open, so
                // "Rules/Extra.txt:More" gives "Rules/Extra.txt". A line with no colon is used
                // whole.
                var split = text.Split(':');
                NavigationHelpers.OpenRulesPage(this, GameType.Spring, split[0], null);
            }
        }
    }
}
