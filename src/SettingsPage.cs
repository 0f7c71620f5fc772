/*
 * Shows the app settings as one list whose rows come from three parallel arrays of titles,
 * descriptions and row kinds. A row's position is its identity, and the index constants pick which
 * stored AppDelegate value each row reads and writes. SettingsAdapter builds a row view per kind,
 * fills it from AppDelegate on every GetView, and writes user changes straight back to
 * AppDelegate. The page then saves everything in OnStop. A change to the screen-timeout checkbox
 * is raised from the adapter through SettingsListView to the page, which sets or clears
 * keep-screen-on on its window.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using System;

namespace ParksSeasons
{
    [Activity(Label = "Settings", ScreenOrientation = ScreenOrientation.Portrait)]
    class SettingsPage : Activity
    {
        SettingsListView listView;

        /// <summary>
        /// Row positions in SettingsListView's arrays, and each must match the position of its
        /// entry there. For example, themeIndex 2 is "Light Theme", a Checkbox row, while
        /// clickIndex 3 and parksThemeIndex 4 are the two CycleText rows. Rows 0, 1, 5, 7, 13 and
        /// 14 are handled by kind or by a literal instead of a constant.
        /// </summary>
        private const int themeIndex = 2;
        private const int clickIndex = 3;
        private const int parksThemeIndex = 4;
        private const int noLockscreenIndex = 6;
        private const int invertTapIndex = 8;
        private const int hintsIndex = 9;
        private const int dotsIndex = 10;
        private const int classicalIndex = 11;
        private const int fireworksIndex = 12;

        /// <summary>
        /// Positions of the four rows that open other apps through OtherGame.OtherGames. The same
        /// constants give those rows their icons.
        /// </summary>
        private const int lgIndex = 15;
        private const int lg2Index = 16;
        private const int parksLandscapesIndex = 17;
        private const int tcIndex = 18;

        public SettingsPage()
        {
            Title = "Settings";
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitializePage();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Every change the list makes is already stored in AppDelegate when it happens, and this
        /// call persists them all each time the page stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            AppDelegate.SaveMainSettings(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            listView.Dispose();
            listView = null;
        }

        private void InitializePage()
        {
            SetContentView(Resource.Layout.SettingsPage);

            var layout = FindViewById<LinearLayout>(Resource.Id.MainView);
            var titleBar = new TitleBar(this, "Settings", false);
            layout.AddView(titleBar);

            // The page handler subscribed here is the last step of a chain. The chain starts in
            // checkItem_CheckChanged and passes through the forwarding lambda in
            // SettingsListView's constructor.
            listView = new SettingsListView(this);
            listView.NoScreenTimeoutChanged += SettingsPage_NoScreenTimeoutChanged;
            layout.AddView(listView);
        }

        /// <summary>
        /// Applies or clears keep-screen-on on this window to match the setting.
        /// </summary>
        void SettingsPage_NoScreenTimeoutChanged(object sender, EventArgs e)
        {
            if (AppDelegate.NoLockscreenTimeout)
            {
                Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        /// <summary>
        /// A settings list built from three parallel arrays. The arrays have nineteen entries each,
        /// so position i has title i, description i and kind i.
        /// </summary>
        class SettingsListView : ListView
        {
            private string[] settingsStrings = new string[] 
            { 
                "Play Games Services", "", "Light Theme", "Tap sound", "Parks Theme", "Volume", "No Screen Timeout", "Notes Colour", "Invert Tap Order", "Disable Hints", "Ornate with Flowers", "I don't like Classical Music", "...But I love Fireworks !",
                "", "Our other games !", "100 Logic Games - Time Killers", "100² Logic Games - The Sequel", "Parks Landscapes", "Town And Country"
            };
            private string[] settingsDescriptionStrings = new string[] 
            { 
                "Check your progress", "", "I like it bright", "Click click click", "A touch of colour", "Too loud ?", "Keep screen on, I must think !", 
                "Also used for drawing at times", "Fill first, empty later", "Earn achievements and more points", "Dots are boring", "Vivaldi is boring too", "Bang, Boom, Wheeee !", "", 
                "More free gameplay", "More Parks and other Games", "50 More free Logic Games ", "More Parks and Themes !", "Tents and Skyscrapers"
            };
            private SettingsItem.SettingType[] settingsTypes = new SettingsItem.SettingType[] 
            { 
                SettingsItem.SettingType.Item, SettingsItem.SettingType.Separator, SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.CycleText, SettingsItem.SettingType.CycleText, SettingsItem.SettingType.Slider, SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.CycleColour, 
                SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.Checkbox, SettingsItem.SettingType.Checkbox, 
                SettingsItem.SettingType.Separator, SettingsItem.SettingType.SectionHeader, SettingsItem.SettingType.Item, SettingsItem.SettingType.Item, SettingsItem.SettingType.Item, SettingsItem.SettingType.Item 
            };

            /// <summary>
            /// Raised whenever the adapter raises its own NoScreenTimeoutChanged, with the
            /// adapter's sender and arguments passed through.
            /// </summary>
            public event EventHandler NoScreenTimeoutChanged;

            public SettingsListView(Context context) : base(context)
            {
                this.SetBackgroundColor(AllColoursHelper.BackgroundBrush);

                // Index is stored on each item because row views are recycled across positions.
                // The handlers read Index from the sending view to tell which setting it currently
                // shows.
                SettingsItem[] items = new SettingsItem[settingsStrings.Length];
                for (int i = 0; i < settingsStrings.Length; i++)
                {
                        items[i] = new SettingsItem()
                    {
                        Title = settingsStrings[i],
                        Description = settingsDescriptionStrings[i],
                        Index = i,
                        Type = settingsTypes[i],
                    };
                }

                // Only rows 0 and 15 to 18 get an image, and every other row leaves ImageFile
                // unset.
                items[0].ImageFile = "GooglePlayGameServices";
                items[lgIndex].ImageFile = OtherGame.OtherGames[LogicGameType.LogicGames].AppIconFile;
                items[lg2Index].ImageFile = OtherGame.OtherGames[LogicGameType.LogicGames2].AppIconFile;
                items[parksLandscapesIndex].ImageFile = OtherGame.OtherGames[LogicGameType.ParksLandscapes].AppIconFile;
                items[tcIndex].ImageFile = OtherGame.OtherGames[LogicGameType.TownAndCountry].AppIconFile;

                var adapter = new SettingsAdapter(context, items);
                adapter.NoScreenTimeoutChanged += (sender, e) => NoScreenTimeoutChanged(sender, e);
                Adapter = adapter;

                // Separates rows with a one-pixel gradient divider in the theme's divider colours.
                Divider = new GradientDrawable(GradientDrawable.Orientation.RightLeft, AllColoursHelper.DividerColors);
                DividerHeight = 1;
            }

           
            /// <summary>
            /// Maps each SettingsItem to a row view chosen by its SettingType and loads the stored
            /// value into it. User input is handled by writing to AppDelegate. The handlers
            /// identify the setting by the Index of the sending view, never by which view instance
            /// it is.
            /// </summary>
            internal class SettingsAdapter : ArrayAdapter<SettingsItem>
            {
                private SettingsItem[] items;
                /// <summary>
                /// Labels for the click-sound choices: entry 0 is "no" and entry i is i as text. A
                /// ClickSoundsCount of 4 gives "no", "1", "2", "3". Because the field is static, it
                /// is rebuilt whenever an adapter is constructed.
                /// </summary>
                private static string[] clickSoundNames;
                /// <summary>
                /// True only while GetView pushes stored values into a row, so that
                /// checkItem_CheckChanged ignores those updates.
                /// </summary>
                private bool ignoreChecks = false;

                public event EventHandler NoScreenTimeoutChanged;

                /// <summary>
                /// The -1 resource ids are never used, because GetView builds every row view itself
                /// instead of calling the base version.
                /// </summary>
                public SettingsAdapter(Context context, SettingsItem[] items)
                    : base(context, -1, -1, items)
                {
                    this.items = items;

                    clickSoundNames = new string[SoundHelpers.ClickSoundsCount];
                    clickSoundNames[0] = "no";
                    for (int i = 1; i < SoundHelpers.ClickSoundsCount; i++)
                    {
                        clickSoundNames[i] = i.ToString();
                    }
                }

                /// <summary>
                /// Android's ListView recycles a view only into rows of the same type. It requires
                /// each value from GetItemViewType to lie between 0 and ViewTypeCount - 1. One type
                /// per SettingType value keeps the casts in GetView valid, which relies on the
                /// SettingType values, cast to int, running from 0 upward.
                /// </summary>
                public override int ViewTypeCount
                {
                    get { return Enum.GetValues(typeof(SettingsItem.SettingType)).Length; }
                }

                public override int GetItemViewType(int position)
                {
                    var item = items[position];
                    return (int)item.Type;
                }

                public override int Count
                {
                    get { return items.Length; }
                }

                public override long GetItemId(int position)
                {
                    return position;
                }

                // Return a view that displays the data at the specified position in the data set.
                public override View GetView(int position, View convertView, ViewGroup parent)
                {
                    var item = GetItem(position);
                    var itemType = (SettingsItem.SettingType)GetItemViewType(position);

                    // A view is created only when none is handed in for recycling. A recycled
                    // convertView already has the right class and its handler attached, because it
                    // came from a row of the same view type.
                    if (convertView == null)
                    {
                        switch (itemType)
                        {
                            case SettingsItem.SettingType.Item:
                                {
                                    // Taps go to item_Click, which acts only on rows 0 and 15 to
                                    // 18.
                                    var newChild = new SettingsListViewBaseItem(Context);
                                    newChild.Click += item_Click;
                                    convertView = newChild;
                                }
                                break;
                            // Separator and section header rows take no input, so they get no
                            // handler.
                            case SettingsItem.SettingType.Separator:
                                {
                                    var newChild = new SettingsListViewSeparatorItem(Context);
                                    convertView = newChild;
                                }
                                break;
                            case SettingsItem.SettingType.SectionHeader:
                                {
                                    convertView = new SettingsListViewHeaderItem(Context);
                                }
                                break;
                            case SettingsItem.SettingType.Checkbox:
                                {
                                    var newChild = new SettingsListViewCheckItem(Context);
                                    newChild.CheckChanged += checkItem_CheckChanged;
                                    convertView = newChild;
                                }
                                break;
                            case SettingsItem.SettingType.Slider:
                                {
                                    var newChild = new SettingsListViewSliderItem(Context);
                                    newChild.ValueChanged += volumeItem_ValueChanged;
                                    convertView = newChild;
                                }
                                break;
                            case SettingsItem.SettingType.CycleColour:
                                {
                                    var newChild = new SettingsListViewCycleColourItem(Context, AppDelegate.accentBrushes);
                                    newChild.ButtonClicked += coloursItem_ButtonClicked;
                                    convertView = newChild;
                                }
                                break;
                            // Both cycle-text rows share one view type, so a recycled view can
                            // reach the other row. The handler attached here is kept, and each
                            // handler hands a click on the other row to that row's handler.
                            case SettingsItem.SettingType.CycleText:
                                {
                                    // Only positions 3 and 4 have the CycleText kind in
                                    // settingsTypes, so one of these branches always runs.
                                    if (position == clickIndex)
                                    {
                                        var newChild = new SettingsListViewCycleTextItem(Context, clickSoundNames, 100);
                                        newChild.ButtonClicked += clickSoundItem_ButtonClicked;
                                        convertView = newChild;
                                    }
                                    else if (position == parksThemeIndex)
                                    {
                                        var newChild = new SettingsListViewCycleTextItem(Context, AllColoursHelper.ParksThemeNames, 200);
                                        newChild.ButtonClicked += parksThemeItem_ButtonClicked;
                                        convertView = newChild;
                                    }
                                }
                                break;
                        }
                    }

                    // The cast requires every row class built above to be a
                    // SettingsListViewBaseItem. Setup runs on every call, for new and recycled
                    // views alike, so a reused view is rebound to this position's item before its
                    // value is set below.
                    var view = (SettingsListViewBaseItem)convertView;
                    view.Setup(item);

                    // If setting Checked below raises CheckChanged, this flag makes the handler
                    // return at once. Loading a stored value is then not written back as a user
                    // change.
                    ignoreChecks = true;

                    switch (itemType)
                    {
                        case SettingsItem.SettingType.Checkbox:
                            {
                                // Picks the stored flag by row index. Rows 2, 6, 8, 9, 10, 11 and
                                // 12 are exactly the Checkbox rows in settingsTypes.
                                if (item.Index == themeIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.LightTheme;
                                }
                                else if (item.Index == noLockscreenIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.NoLockscreenTimeout;
                                }
                                else if (item.Index == invertTapIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.InvertTapOrder;
                                }
                                else if (item.Index == hintsIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.HintsDisabled;
                                }
                                else if (item.Index == dotsIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.EmptySureFlowers;
                                }
                                else if (item.Index == classicalIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.IHateClassical;
                                }
                                else if (item.Index == fireworksIndex)
                                {
                                    ((SettingsListViewCheckItem)convertView).Checked = AppDelegate.ILikeFireworks;
                                }
                            }
                            break;
                        // Volume is stored as a fraction and shown as a whole percentage,
                        // truncated, so 0.5 shows 50 and 0.257 shows 25.
                        case SettingsItem.SettingType.Slider:
                            {
                                ((SettingsListViewSliderItem)convertView).PercentValue = (int)(AppDelegate.Volume * 100.0f);
                            }
                            break;
                        // The only CycleColour row, position 7, shows the stored accent index into
                        // AppDelegate.accentBrushes, the list its view was built with.
                        case SettingsItem.SettingType.CycleColour:
                            {
                                ((SettingsListViewCycleColourItem)convertView).SelectedIndex = AppDelegate.AccentBrushIndex;
                            }
                            break;
                        case SettingsItem.SettingType.CycleText:
                            {
                                // Passes the list of names as well as the selection, because a
                                // recycled CycleText view may have been built with the other row's
                                // names.
                                if (position == clickIndex)
                                {
                                    ((SettingsListViewCycleTextItem)convertView).Setup(clickSoundNames, AppDelegate.ClickSound);
                                }
                                else
                                {
                                    ((SettingsListViewCycleTextItem)convertView).Setup(AllColoursHelper.ParksThemeNames, AppDelegate.CurrentParksTheme);
                                }
                            }
                            break;
                        case SettingsItem.SettingType.Item:
                        default:
                            {
                            }
                            break;
                    }

                    // Cleared before returning, so taps on any row after binding are stored again.
                    ignoreChecks = false;

                    return convertView;
                }

                /// <summary>
                /// Rows are told apart by the Index of the tapped view, and an Item row at any
                /// other position does nothing.
                /// </summary>
                void item_Click(object sender, EventArgs e)
                {
                    var item = (SettingsListViewBaseItem)sender;
                    if (item.Index == 0)
                    {
                        NavigationHelpers.GoToGameServicesPage(Context);
                    }
                    else if (item.Index == lgIndex)
                    {
                        OtherGame.OtherGames[LogicGameType.LogicGames].OpenApp(Context);
                    }
                    else if (item.Index == lg2Index)
                    {
                        OtherGame.OtherGames[LogicGameType.LogicGames2].OpenApp(Context);
                    }
                    else if (item.Index == tcIndex)
                    {
                        OtherGame.OtherGames[LogicGameType.TownAndCountry].OpenApp(Context);
                    }
                    else if (item.Index == parksLandscapesIndex)
                    {
                        OtherGame.OtherGames[LogicGameType.ParksLandscapes].OpenApp(Context);
                    }
                }

                /// <summary>
                /// Reverses the mapping in GetView, so a slider at 50 stores 0.5.
                /// </summary>
                void volumeItem_ValueChanged(object sender, EventArgs e)
                {
                    var item = (SettingsListViewSliderItem)sender;
                    AppDelegate.Volume = item.PercentValue / 100.0f;
                }

                /// <summary>
                /// Stores the accent index the row now shows, which GetView reads back from
                /// AppDelegate.AccentBrushIndex.
                /// </summary>
                void coloursItem_ButtonClicked(object sender, EventArgs e)
                {
                    var item = (SettingsListViewCycleColourItem)sender;
                    AppDelegate.AccentBrushIndex = item.SelectedIndex;
                }

                void checkItem_CheckChanged(object sender, EventArgs e)
                {
                    if (ignoreChecks)
                    {
                        return;
                    }

                    var item = (SettingsListViewCheckItem)sender;
                    // Each branch writes one AppDelegate flag for its row.
                    if (item.Index == themeIndex)
                    {
                        AppDelegate.LightTheme = item.Checked;
                    }
                    else if (item.Index == noLockscreenIndex)
                    {
                        AppDelegate.NoLockscreenTimeout = item.Checked;
                        // The value is stored first because the page's handler reads
                        // AppDelegate.NoLockscreenTimeout and ignores the event arguments, which
                        // are null here.
                        NoScreenTimeoutChanged(this, null);
                    }
                    else if (item.Index == invertTapIndex)
                    {
                        AppDelegate.InvertTapOrder = item.Checked;
                    }
                    else if (item.Index == hintsIndex)
                    {
                        AppDelegate.HintsDisabled = item.Checked;
                    } 
                    else if (item.Index == fireworksIndex)
                    {
                        AppDelegate.ILikeFireworks = item.Checked;
                    } 
                    else if (item.Index == classicalIndex)
                    {
                        AppDelegate.IHateClassical = item.Checked;
                    } 
                    else if (item.Index == dotsIndex)
                    {
                        AppDelegate.EmptySureFlowers = item.Checked;
                    }
                }

                /// <summary>
                /// Plays the newly selected click sound, then stores its index as
                /// AppDelegate.ClickSound.
                /// </summary>
                void clickSoundItem_ButtonClicked(object sender, EventArgs e)
                {
                    var item = (SettingsListViewCycleTextItem)sender;
                    if (item.Index == parksThemeIndex)
                    {
                        parksThemeItem_ButtonClicked(sender, e);
                        return;
                    }
                    SoundHelpers.PlayClickSound(item.SelectedIndex);
                    AppDelegate.ClickSound = item.SelectedIndex;
                }

                /// <summary>
                /// Stores the selected index as the current parks theme. The theme names shown come
                /// from AllColoursHelper.ParksThemeNames.
                /// </summary>
                void parksThemeItem_ButtonClicked(object sender, EventArgs e)
                {
                    var item = (SettingsListViewCycleTextItem)sender;
                    if (item.Index == clickIndex)
                    {
                        clickSoundItem_ButtonClicked(sender, e);
                        return;
                    }
                    AppDelegate.CurrentParksTheme = item.SelectedIndex;
                }
            }
        }
    }
}
