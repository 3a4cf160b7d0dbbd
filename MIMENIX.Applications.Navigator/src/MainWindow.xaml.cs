/*
 * Drives the navigator's main window. It reads a navigator XML through ParDefFileMgr and builds
 * grids of application and toolbox groups plus a favorites toolbar. When a group is clicked, it
 * fills a program panel with that group's modules or with a toolbar of subgroups, and it starts
 * the chosen program after license checks. Every group, subgroup and module element carries a
 * decimal Uid whose digit pairs encode section, group, subgroup, entry and module position, and
 * GetGroupFromUid decodes that Uid back to the XML data. Per-section counters shared by
 * ShowElements, AnimateScrolling and RefreshUpDownArrows drive hover scrolling of clipped,
 * animated grids, while the Uid strings in m_strLastClicked, m_strLastSelected and
 * m_strLastButtonClicked pin the open group and toolbar button, and many mouse handlers stop early
 * while they are set. A configuration mode lets the user toggle visibility, reorder modules and
 * edit favorites by drag and drop, and each change is saved to the XML at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using IdentityMine.Avalon.Controls;
using MIMENIX.Applications.Navigator.Data;
using MIMENIX.Applications.Navigator.Properties;
using MIMENIX.License;

namespace MIMENIX.Applications.Navigator {

  public sealed partial class MainWindow : Window {
    /// <summary>
    /// Content strings shown in the visible-state labels; ObjectMouseRightButtonDown compares a
    /// label's content against WEBDINGS_CROSS to decide which way to toggle it.
    /// </summary>
    private const string WEBDINGS_CHECKED = "a";
    private const string WEBDINGS_CROSS = "r";
    /// <summary>
    /// Width in pixels of the program panel for single-selection groups, and the minimum width for
    /// composed ones; AnimateWindow also falls back to it as the target window width.
    /// </summary>
    private const int SMALL_APP_WINDOW_WIDTH = 370;
    /// <summary>
    /// Favorites at indices 0 to 5 stay pinned in the main toolbar area; from index 6 on,
    /// SetFavMargin lets them move into the overflow.
    /// </summary>
    private const int MAX_NUMBER_OF_FAVORITES_MAIN = 6;
    /// <summary>
    /// Rows shown at once in the application and toolbox lists together; ShowElements splits this
    /// budget between the two sections.
    /// </summary>
    private const int MAX_NUMBER_OF_VISUAL_OBJECTS = 5;
    /// <summary>
    /// Upper bound on group elements per grid, on favorites and on module rows built for one group.
    /// </summary>
    private const int MAX_NUMBER_OF_OBJECTS = 99;
    /// <summary>
    /// BuildProgramGroupToolbar builds at most this many subgroup toolbars.
    /// </summary>
    private const int MAX_NUMBER_OF_MULTIPLE_OBJECTS = 5;
    /// <summary>
    /// Used both as the program row limit and, because it equals 10, as the number base in every
    /// Convert.ToInt32 call that parses a Uid.
    /// </summary>
    private const int MAX_NUMBER_OF_PROGRAM_OBJECTS = 10;
    /// <summary>
    /// Mouse positions at or above this many pixels from the window top count as the title area:
    /// WindowMouseMove drags the window there and the 3D grid ignores clicks there.
    /// </summary>
    private const int DRAG_BORDER_HEIGHT = 88;
    private static readonly SolidColorBrush msro_oMimenixRed = new SolidColorBrush {
      Color = Color.FromArgb(255, 175, 17, 29)
    };
    private static readonly SolidColorBrush msro_oTransparent = new SolidColorBrush {
      Color = Color.FromArgb(0, 0, 0, 0)
    };
    private static readonly TimeSpan msro_o500MilliSeconds = TimeSpan.Parse("0:0:0.5");
    private static readonly TimeSpan msro_oScrollDuration = TimeSpan.Parse("0:0:0.4");
    /// <summary>
    /// Static user settings: window position, a window state code, expander states and scroll
    /// offsets are read in Window_Loaded and written back in ButtonCloseClick.
    /// </summary>
    private static readonly Settings msro_oNavigatorSettings = new Settings();
    private readonly ParDefFileMgr m_oXmlManager;
    private readonly CLicenseModel m_oLicenseModel;
    /// <summary>
    /// Per section, how many laid-out rows are scrolled past at the top; AnimateScrolling turns it
    /// into a negative top margin of 52 pixels per row.
    /// </summary>
    private readonly Dictionary<Sections, int> m_iSkipObjects;
    /// <summary>
    /// Per section, how many elements ShowElements laid out last, meaning those not marked Hidden.
    /// </summary>
    private readonly Dictionary<Sections, int> m_iVisualObjects;
    /// <summary>
    /// Per section, how many rows fall inside the visible window after scrolling; it sizes
    /// expanders, clip masks and arrow positions.
    /// </summary>
    private readonly Dictionary<Sections, int> m_iShownObjects;
    /// <summary>
    /// Per section, the row budget ShowElements used last; RefreshUpDownArrows compares the
    /// remaining rows against it.
    /// </summary>
    private readonly Dictionary<Sections, int> m_iMaxNumberObjects;
    /// <summary>
    /// Holds file path plus arguments of trial programs already reminded about, so each trial
    /// message shows once per run.
    /// </summary>
    private readonly List<string> m_oTrialReminder = new List<string>();
    /// <summary>
    /// Running count of visible group elements used for row margins while AddNewGroupElement fills
    /// a grid; callers reset it to zero before each section.
    /// </summary>
    private int m_iAppNumberOfVisibleObjects;
    /// <summary>
    /// Count of module rows in the program panel that are not hidden, set by AddNewProgElements and
    /// used for the panel height.
    /// </summary>
    private int m_iProgNumberOfVisibleObjects;
    /// <summary>
    /// Set at the end of Window_Loaded; before that, expander events do not re-lay out the lists.
    /// </summary>
    private bool m_bWindowLoaded;
    /// <summary>
    /// Each scroll flag is false while its half-second pacing animation runs, which blocks further
    /// scrolling of that list.
    /// </summary>
    private bool m_bAppScrollingCompleted = true;
    private bool m_bToolsScrollingCompleted = true;
    private bool m_bProgScrollingCompleted = true;
    /// <summary>
    /// False for 300 ms after a quick switch, so wheel or button repeats within that time are
    /// ignored.
    /// </summary>
    private bool m_bQuickSwitchCompleted = true;
    private bool m_bConfigurationMode;
    /// <summary>
    /// Set when a drop lands on a favorite image, so the next FavDrop call is skipped once.
    /// </summary>
    private bool m_bInsertionDone;
    /// <summary>
    /// Current width of the program panel as last set by AnimateWindow; 0 means the panel is
    /// closed, which Escape handling and ButtonConfigClick test.
    /// </summary>
    private int m_iApplicationWindowWidth;
    /// <summary>
    /// Window position and toolbar margin saved on entering compact mode and restored by
    /// ButtonMax2Click.
    /// </summary>
    private double m_fMainWinLeft;
    private double m_fMainWinTop;
    private Thickness m_oToolbarMargin;
    /// <summary>
    /// Overflow part of the favorites toolbar template, found in ToolBarLoaded; it is null until
    /// then.
    /// </summary>
    private FrameworkElement m_oOverflowGrid;
    /// <summary>
    /// Uid of the group whose program panel is pinned open by a click; empty means none, and hover
    /// handlers leave the selection alone while it is set.
    /// </summary>
    private string m_strLastClicked = string.Empty;
    /// <summary>
    /// Uid of the hovered or quick-switched group; next and previous switching walk from it.
    /// </summary>
    private string m_strLastSelected = string.Empty;
    /// <summary>
    /// Uid of the subgroup toolbar button pinned by a click; hover borders are frozen while it is
    /// set.
    /// </summary>
    private string m_strLastButtonClicked = string.Empty;
    private string m_strLastButtonSelected = string.Empty;
    /// <summary>
    /// Set by AnimateWindow when the shown group asks for the 3D flip and cleared once the flip is
    /// handled.
    /// </summary>
    private bool m_bDo3D;
    /// <summary>
    /// The Rotater3DTransition found inside Master; MasterTransform3D assigns it, so it is null
    /// until the first 3D transition.
    /// </summary>
    private Rotater3DTransition m_oMasterRotater3DTransition;

    /// <summary>
    /// Builds a counter holding zero for every Sections value, so later indexer reads on any
    /// section never miss a key.
    /// </summary>
    private static Dictionary<Sections, int> CreateSectionCounter() {
      Array all_sections = Enum.GetValues(typeof (Sections));
      Dictionary<Sections, int> counter = new Dictionary<Sections, int>(all_sections.Length);
      foreach (Sections section in all_sections) counter[section] = 0;
      return counter;
    }

    /// <summary>
    /// Without an explicit path the constructor looks for Navigator.xml in the settings folder,
    /// then in the common application data folder.
    /// </summary>
    public MainWindow() : this(null) {
    }

    /// <summary>
    /// Order matters here: counters exist before anything else, and a second start hands over to
    /// the running instance and closes. The XML is then picked in this order: the explicit path,
    /// which must exist or an ArgumentException is thrown, then Navigator.xml in the settings
    /// folder, then the vendor folder under common application data.
    /// </summary>
    public MainWindow(string p_strNavigatorXml) {
      m_iSkipObjects = CreateSectionCounter();
      m_iVisualObjects = CreateSectionCounter();
      m_iShownObjects = CreateSectionCounter();
      m_iMaxNumberObjects = CreateSectionCounter();
      // Closing here leaves the rest of the window uninitialized, so the early return is needed.
      if (SingleInstanceHelper.ActivateExistingInstance()) {
        Close();
        return;
      }
      InitializeComponent();
      msro_oNavigatorSettings.Reload();
      string configLocation = Path.Combine(msro_oNavigatorSettings.locationNavigatorXML, "Navigator.xml");
      string navigatorXml;
      if (p_strNavigatorXml != null) {
        if (File.Exists(p_strNavigatorXml)) navigatorXml = p_strNavigatorXml;
        else throw new ArgumentException(string.Format("Config file \"{0}\" was not found.", p_strNavigatorXml));
      }
      else if (File.Exists(configLocation)) {
        navigatorXml = configLocation;
      }
      else {
        navigatorXml = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Resources.VendorFolder, Properties.Resources.ApplicationFolder, "Navigator.xml");
      }
      // A config that cannot be loaded shows a message and shuts the application down;
      // m_oXmlManager then stays null, and the rest of the constructor does not touch it.
      try {
        m_oXmlManager = new ParDefFileMgr(navigatorXml);
      }
      catch (Exception ex) {
        string navigatorFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Resources.VendorFolder, Properties.Resources.ApplicationFolder); 
        Helper.ShowMessageOnStartup(string.Format("Failed to launch, please check that file 'Navigator.xml' exists and that you have sufficient access rights to all files in '{0}' and its subfolders.\n\nError message:\n{1}", navigatorFolder, ex.Message));
        Close();
        Application.Current.Shutdown();
      }
      // A failing license model is only logged; with m_oLicenseModel null, StartProcess starts
      // programs without license checks and HideIfNotRegistered hides every registered-only
      // module.
      try {
        m_oLicenseModel = new CLicenseModelClass();
      } catch (Exception ex) {
        Helper.Log("License model could not be initialized. " + ex.Message);
        Helper.Log(ex);
      }
      HelpProvider.Register();
    }

    /// <summary>
    /// Hover handler shared by favorite images, subgroup button images and group rectangles; it
    /// tells them apart by searching the matching container, not by type alone.
    /// </summary>
    private void ImageMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      // While a list scrolls or the pointer is on a scroll arrow, the remembered hover selection
      // is dropped, so the next hover starts fresh.
      if (!m_bToolsScrollingCompleted || !m_bAppScrollingCompleted || labelAppArrowUp.IsMouseOver || labelAppArrowDown.IsMouseOver || labelToolsArrowUp.IsMouseOver || labelToolsArrowDown.IsMouseOver)
        m_strLastSelected = string.Empty;
      if (p_oSender is Image l_oImage) {
        // Favorite icons grow to 57 pixels over half a second; ImageMouseLeave shrinks them back
        // to 48.
        if (toolBarFav.Items.OfType<FavoritesEntry>().Any(f => l_oImage.Equals(f.FindName("image1")))) {
          var l_oAnimation = new DoubleAnimation {
            To = 57,
            Duration = msro_o500MilliSeconds
          };
          l_oImage.BeginAnimation(WidthProperty, l_oAnimation);
          l_oImage.BeginAnimation(HeightProperty, l_oAnimation);
        }
      }
      if (p_oSender is Image l_oRecImage) {
        // Subgroup button icons grow to 74 pixels and shrink back to 64 on leave.
        if (toolBarGroupPanel.Children.OfType<ToolBar>().SelectMany(t => t.Items.OfType<ToolBarGroupButton>()).Any(b => l_oRecImage.Equals(b.imageD1a))) {
          var l_oAnimation = new DoubleAnimation {
            To = 74,
            Duration = msro_o500MilliSeconds
          };
          l_oRecImage.BeginAnimation(WidthProperty, l_oAnimation);
          l_oRecImage.BeginAnimation(HeightProperty, l_oAnimation);
        }
      }
      // While a group is pinned open by a click, hovering must not move the selection.
      if (m_strLastClicked != string.Empty)
        return;
      if (p_oSender is Rectangle l_oRect) {
        NavigatorElement navigatorElement = GetElementsFromAppsOrTools().FirstOrDefault(e => e.rectA1c.Equals(l_oRect));
        if (navigatorElement != null) {
          // The previously hovered element is deselected first, so only one group shows the
          // selected look, and its name goes to lblGroupName.
          if (m_strLastSelected != string.Empty) {
            NavigatorElement l_oLastSelectedElement = GetElementsFromAppsOrTools().FirstOrDefault(e => e.rectA1c.Uid == m_strLastSelected);
            if (l_oLastSelectedElement != null)
              ImageMouseLeave(l_oLastSelectedElement.rectA1c, null);
          }
          m_strLastSelected = l_oRect.Uid;
          navigatorElement.SelectAnimated();
          lblGroupName.Content = navigatorElement.labelName.Content;
        }
      }
    }

    /// <summary>
    /// Yields application group elements first, then toolbox ones; quick switching and the
    /// next/previous tests rely on this order.
    /// </summary>
    private IEnumerable<NavigatorElement> GetElementsFromAppsOrTools() {
      IEnumerable<NavigatorElement> appElements = applicationGrid.Children.OfType<NavigatorElement>();
      IEnumerable<NavigatorElement> toolsElements = toolsGrid.Children.OfType<NavigatorElement>();
      return appElements.Concat(toolsElements);
    }

    /// <summary>
    /// Undoes ImageMouseEnter; for group rectangles the deselection and the color reset are skipped
    /// while a group is pinned.
    /// </summary>
    private void ImageMouseLeave(object p_oSender, MouseEventArgs p_oE) {
      if (p_oSender is Image l_oImage) {
        if (toolBarFav.Items.OfType<FavoritesEntry>().Any(f => l_oImage.Equals(f.FindName("image1")))) {
          var l_oAnimation = new DoubleAnimation {
            To = 48,
            Duration = msro_o500MilliSeconds
          };
          l_oImage.BeginAnimation(WidthProperty, l_oAnimation);
          l_oImage.BeginAnimation(HeightProperty, l_oAnimation);
        }
      }
      if (p_oSender is Image l_oRecImage) {
        if (toolBarGroupPanel.Children.OfType<ToolBar>().SelectMany(t => t.Items.OfType<ToolBarGroupButton>()).Any(b => l_oRecImage.Equals(b.imageD1a))) {
          var l_oAnimation = new DoubleAnimation {
            To = 64,
            Duration = msro_o500MilliSeconds
          };
          l_oRecImage.BeginAnimation(WidthProperty, l_oAnimation);
          l_oRecImage.BeginAnimation(HeightProperty, l_oAnimation);
        }
      }
      foreach (NavigatorElement e in GetElementsFromAppsOrTools()) {
        if (p_oSender.Equals(e.rectA1c)) {
          if (m_strLastClicked != string.Empty)
            return;
          e.DeselectAnimated();
          e.rectA1c.Fill = Brushes.DarkGray;
          e.labelName.Foreground = Brushes.Black;
          m_strLastSelected = string.Empty;
        }
      }
    }

    /// <summary>
    /// Expanding the favorites expander is ignored. For the two lists, both are re-laid out because
    /// they share the row budget, and the expander height animates from the 37-pixel header to the
    /// MaxHeight set by AnimateScrolling.
    /// </summary>
    private void ExpanderExpanded(object p_oSender, RoutedEventArgs p_oE) {
      if (p_oSender.Equals(expanderFavorites)) return;
      if (m_bWindowLoaded) {
        ShowElements(Sections.Applications);
        ShowElements(Sections.Toolbox);
      }
      if (p_oSender.Equals(expanderApplications)) {
        // An empty list is neither animated nor saved as expanded.
        if (m_iVisualObjects[Sections.Applications] == 0) return;
        msro_oNavigatorSettings.expandApplication = expanderApplications.IsExpanded;
        var l_oAnimation = new DoubleAnimation {
          From = 37,
          To = expanderApplications.MaxHeight,
          Duration = msro_o500MilliSeconds
        };
        expanderApplications.BeginAnimation(HeightProperty, l_oAnimation);
      }
      if (p_oSender.Equals(expanderTools)) {
        if (m_iVisualObjects[Sections.Toolbox] == 0) return;
        msro_oNavigatorSettings.expandToolBox = expanderTools.IsExpanded;
        var l_oAnimation = new DoubleAnimation {
          From = 37,
          To = expanderTools.MaxHeight,
          Duration = msro_o500MilliSeconds
        };
        expanderTools.BeginAnimation(HeightProperty, l_oAnimation);
      }
    }

    /// <summary>
    /// The first six favorites get left margin p_fLeft1 and never overflow; later ones get p_fLeft2
    /// and may overflow. For example, with 8 favorites, entries 6 and 7 go into the overflow when
    /// space runs out.
    /// </summary>
    private void SetFavMargin(double p_fLeft1, double p_fLeft2) {
      var fEntryMargin = new Thickness(p_fLeft1, 0, 0, 0);
      var fEntryMargin2 = new Thickness(p_fLeft2, 0, 0, 0);
      for (int workIndex = 0; workIndex < toolBarFav.Items.Count; workIndex++) {
        if (toolBarFav.Items[workIndex] is FavoritesEntry l_oEntry) {
          if (workIndex >= MAX_NUMBER_OF_FAVORITES_MAIN) {
            l_oEntry.FavButton1.Margin = fEntryMargin2;
            ToolBar.SetOverflowMode(l_oEntry, OverflowMode.AsNeeded);
          }
          else {
            l_oEntry.FavButton1.Margin = fEntryMargin;
            ToolBar.SetOverflowMode(l_oEntry, OverflowMode.Never);
          }
        }
      }
    }

    /// <summary>
    /// Collapsing favorites switches to compact mode instead: it leaves config mode first and then
    /// reopens the expander, so favorites never stay collapsed.
    /// </summary>
    private void ExpanderCollapsed(object p_oSender, RoutedEventArgs p_oE) {
      if (p_oSender.Equals(expanderFavorites)) {
        if (m_bConfigurationMode)
          ButtonConfigClick(buttonConfig, null);
        ButtonMin2Click();
        expanderFavorites.IsExpanded = true;
        SetFavMargin(2, 0);
        return;
      }
      if (m_bWindowLoaded) {
        ShowElements(Sections.Applications);
        ShowElements(Sections.Toolbox);
      }
      // At least one list stays expanded: collapsing applications forces the toolbox open with its
      // height animation, and collapsing the toolbox reopens applications.
      if (p_oSender.Equals(expanderApplications)) {
        ExpanderExpanded(expanderTools, null);
        msro_oNavigatorSettings.expandApplication = expanderApplications.IsExpanded;
        expanderTools.IsExpanded = true;
      }
      if (p_oSender.Equals(expanderTools)) {
        msro_oNavigatorSettings.expandToolBox = expanderTools.IsExpanded;
        expanderApplications.IsExpanded = true;
      }
      // The background rectangle's height is the toolbox expander top plus 50, and, when the
      // toolbox is open, also its height minus 32.
      rectangle1.Height = expanderTools.Margin.Top + 50;
      if (expanderTools.IsExpanded)
        rectangle1.Height += expanderTools.ActualHeight - 32;
    }

    /// <summary>
    /// Keeps the toolbox expander directly below applications: its top is the applications top plus
    /// MaxHeight minus 1 when applications is expanded, else plus the 37-pixel header.
    /// </summary>
    private void ExpanderSizeChanged(object p_oSender, SizeChangedEventArgs p_oE) {
      if (expanderApplications.IsExpanded) {
        var fMargin = expanderTools.Margin;
        fMargin.Top = expanderApplications.Margin.Top + expanderApplications.MaxHeight - 1;
        expanderTools.Margin = fMargin;
      }
      else {
        var fMargin = expanderTools.Margin;
        fMargin.Top = expanderApplications.Margin.Top + 37;
        expanderTools.Margin = fMargin;
      }
      rectangle1.Height = expanderTools.Margin.Top + 50;
      if (expanderTools.IsExpanded)
        rectangle1.Height += expanderTools.ActualHeight - 32;
    }

    /// <summary>
    /// Every close path, MainWin_Closing included, runs this method. It hides the 3D view and saves
    /// scroll offsets, position and a state code: 0 normal, 1 minimized, 2 maximized, 3 compact,
    /// detected by the zero opacity that ButtonMin2Click sets. It then shrinks Master and the right
    /// side to zero over one second before shutting down.
    /// </summary>
    private void ButtonCloseClick(object p_oSender, RoutedEventArgs p_oEventArguments) {
      foreach (NavigatorElement e in progGrid.Children.OfType<NavigatorElement>()) {
        e.Visibility = Visibility.Hidden;
      }
      if (m_strLastClicked != string.Empty) {
        MasterRotater3DTransitionGrid.Visibility = Visibility.Hidden;
        Master.Visibility = Visibility.Visible;
      }
      msro_oNavigatorSettings.skipApplicationElements = m_iSkipObjects[Sections.Applications];
      msro_oNavigatorSettings.skipToolBoxElements = m_iSkipObjects[Sections.Toolbox];
      msro_oNavigatorSettings.mainLeft = MainWin.Left;
      msro_oNavigatorSettings.mainTop = MainWin.Top;
      msro_oNavigatorSettings.windowState = 0;
      if (MainWin.WindowState == WindowState.Minimized)
        msro_oNavigatorSettings.windowState = 1;
      if (MainWin.WindowState == WindowState.Maximized)
        msro_oNavigatorSettings.windowState = 2;
      if (expanderApplications.Opacity == 0)
        msro_oNavigatorSettings.windowState = 3;
      msro_oNavigatorSettings.Save();
      var l_oAnimation = new DoubleAnimation {
        To = 0,
        Duration = TimeSpan.Parse("0:0:1")
      };
      l_oAnimation.Completed += ButtonCloseClickCompleted;
      // Centers are set to 0 so both parts shrink toward their top-left corner.
      Master.RenderTransform.SetValue(ScaleTransform.CenterXProperty, 0d);
      Master.RenderTransform.SetValue(ScaleTransform.CenterYProperty, 0d);
      CanvasRightSide.RenderTransform.SetValue(ScaleTransform.CenterXProperty, 0d);
      CanvasRightSide.RenderTransform.SetValue(ScaleTransform.CenterYProperty, 0d);
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, l_oAnimation);
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, l_oAnimation);
      CanvasRightSide.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, l_oAnimation);
      CanvasRightSide.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, l_oAnimation);
    }

    private void ButtonCloseClickCompleted(object p_oSender, EventArgs p_oE) {
      Close();
      Application.Current.Shutdown();
    }

    private void MainWin_Closing(object p_oSender, CancelEventArgs p_oE) {
      ButtonCloseClick(p_oSender, null);
    }

    /// <summary>
    /// Dragging with the left button inside the top DRAG_BORDER_HEIGHT pixels moves the window.
    /// </summary>
    private void WindowMouseMove(object p_oSender, MouseEventArgs p_oE) {
      if (p_oE.LeftButton != MouseButtonState.Pressed)
        return;
      Point l_oPoint = p_oE.GetPosition(this);
      if (l_oPoint.Y <= DRAG_BORDER_HEIGHT)
        DragMove();
    }

    /// <summary>
    /// A click pins the clicked group. If another group was pinned, m_strLastClicked is cleared for
    /// a moment so that ImageMouseLeave and ImageMouseEnter, which stop early while it is set, can
    /// deselect the old group and select the new one.
    /// </summary>
    private void RectAMouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (!(p_oSender is Rectangle l_oMainRec))
        return;
      if (m_strLastClicked != string.Empty) {
        string l_strLastClicked = m_strLastClicked;
        m_strLastClicked = string.Empty;
        foreach (NavigatorElement e in GetElementsFromAppsOrTools()) {
          if (l_strLastClicked == e.rectA1c.Uid)
            ImageMouseLeave(e.rectA1c, null);
          if (l_oMainRec.Uid == e.rectA1c.Uid) 
            ImageMouseEnter(e.rectA1c, null);
        }
        m_strLastClicked = l_oMainRec.Uid;
      }
      else {
        m_strLastClicked = l_oMainRec.Uid;
      }
      // Opens the program panel for the clicked group with the 3D flip allowed.
      AnimateWindow(l_oMainRec.Uid, true);
    }

    /// <summary>
    /// Gives the hovered toolbar button the red border, unless a button is pinned by a click.
    /// </summary>
    private void GroupButton_MouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (p_oSender == null)
        return;
      if (!(p_oSender is Button l_oSender))
        return;
      if (m_strLastButtonClicked != string.Empty)
        return;
      if (m_strLastButtonSelected != string.Empty) {
        ClearLastButtonSelected();
      }
      m_strLastButtonSelected = l_oSender.Uid;
      l_oSender.BorderBrush = msro_oMimenixRed;
    }

    /// <summary>
    /// Removes the hover border again; while a button is pinned nothing changes.
    /// </summary>
    private void GroupButton_MouseLeave(object p_oSender, MouseEventArgs p_oE) {
      if (p_oSender == null)
        return;
      if (!(p_oSender is Button l_oSender))
        return;
      if (m_strLastButtonClicked != string.Empty)
        return;
      if (m_strLastButtonSelected != string.Empty) {
        ClearLastButtonSelected();
      }
      l_oSender.BorderBrush = msro_oTransparent;
    }

    /// <summary>
    /// Looks in every subgroup toolbar for the button whose Uid equals m_strLastSelected and passes
    /// that button to ImageMouseLeave.
    /// </summary>
    private void ClearLastButtonSelected() {
      foreach (ToolBar t in toolBarGroupPanel.Children.OfType<ToolBar>()) {
        ToolBarGroupButton l_oButton = t.Items.OfType<ToolBarGroupButton>().Where(b => b.GroupButton.Uid == m_strLastSelected).FirstOrDefault();
        if (l_oButton != null) ImageMouseLeave(l_oButton, null);
      }
    }

    /// <summary>
    /// Click on a subgroup button: it pins the button, copies its look into the toolbar's main
    /// button (item 0) when it came from the overflow, stores its index as the group's selected
    /// entry and shows its modules.
    /// </summary>
    private void GroupButtonClick(object p_oSender, RoutedEventArgs p_oE) {
      if (!(p_oSender is Button l_oSender))
        return;
      string l_strUid = l_oSender.Uid;
      // Borders of every button in the toolbar holding the previously pinned one are reset; the
      // pin is cleared first because GroupButton_MouseLeave stops early while it is set.
      if (m_strLastButtonClicked != string.Empty) {
        string l_strLast = m_strLastButtonClicked;
        m_strLastButtonClicked = string.Empty;
        foreach (ToolBar t in toolBarGroupPanel.Children.OfType<ToolBar>()) {
          IEnumerable<ToolBarGroupButton> toolbarChildren = t.Items.OfType<ToolBarGroupButton>();
          if (toolbarChildren.Any(b => b.GroupButton.Uid == l_strLast )) {       
            foreach (ToolBarGroupButton b in toolbarChildren) {
              GroupButton_MouseLeave(b.GroupButton, null);
            }
          }
        }
        m_strLastButtonClicked = l_oSender.Uid;
        l_oSender.BorderBrush = msro_oMimenixRed;
      }
      else {
        m_strLastButtonClicked = l_oSender.Uid;
      }
      foreach (ToolBar t in toolBarGroupPanel.Children.OfType<ToolBar>()) {
        // Item 0 is the main button that stands for the toolbar; toolbars without one are skipped,
        // and every overflow popup is closed.
        if (!(t.Items[0] is ToolBarGroupButton l_oToolBarGroupButtonMain))
          continue;
        t.IsOverflowOpen = false;
        // Only an overflow button with the clicked Uid matches; clicking the main button itself
        // finds nothing here.
        ToolBarGroupButton l_oToolBarGroupButton = t.Items
                    .OfType<ToolBarGroupButton>()
                    .FirstOrDefault(b => b.GroupButton.Uid == l_strUid && !b.Equals(l_oToolBarGroupButtonMain));
        if (l_oToolBarGroupButton != null) {
          l_oToolBarGroupButtonMain.GroupButton.BorderBrush = msro_oMimenixRed;
          l_oToolBarGroupButtonMain.GroupButton.Uid = l_strUid;
          l_oToolBarGroupButtonMain.imageD1a.Source = l_oToolBarGroupButton.imageD1a.Source;
          l_oToolBarGroupButtonMain.imageD1a.ToolTip = l_oToolBarGroupButton.imageD1a.ToolTip;
          l_oToolBarGroupButtonMain.VisibleState = l_oToolBarGroupButton.VisibleState;
          l_oToolBarGroupButtonMain.labelMulti.Content = l_oToolBarGroupButton.labelMulti.Content;
          l_oToolBarGroupButtonMain.labelMulti.Foreground = l_oToolBarGroupButton.labelMulti.Foreground;
          l_oToolBarGroupButton.GroupButton.BorderBrush = msro_oTransparent;
          l_oToolBarGroupButton.imageD1a.Height = 64;
          l_oToolBarGroupButton.imageD1a.Width = 64;
          m_strLastButtonClicked = l_strUid;
          // Uid digits come in pairs of section and group, subgroup, entry and module. For
          // example, 205010300 rounded down to 205010000 drops the last two pairs, so
          // GetGroupFromUid returns subgroup 1 of group 5, and 205010300 / 100 % 100 - 1 = 2 is
          // the entry index stored as selected.
          int l_iUid = Convert.ToInt32(l_strUid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
          int l_iGroupUid = (l_iUid / 10000) * 10000;
          if (!(GetGroupFromUid(l_iGroupUid) is mephystonavigatorSectionGroupGroupGroup l_oProgramGroup))
            continue;
          int l_iProgramModuleNumber = l_iUid / 100 % 100 - 1;
          // The XML is only saved when the selection really changes.
          if (l_oProgramGroup.selected != (byte)(l_iProgramModuleNumber)) {
            l_oProgramGroup.selected = (byte)(l_iProgramModuleNumber);
            m_oXmlManager.Save();
          }
        }
      }
      AnimateWindow(l_strUid, true);
    }

    /// <summary>
    /// Releasing a pinned toolbar button shows the pinned group's panel again, without the 3D flip.
    /// </summary>
    private void Toolbar2MouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (m_strLastButtonClicked != string.Empty) {
        m_strLastButtonClicked = string.Empty;
        AnimateWindow(m_strLastClicked, false);
      }
    }

    /// <summary>
    /// Only single clicks count, and a null event (a start from the keyboard) passes. In config
    /// mode an image starts a favorite drag; otherwise the element's program runs.
    /// </summary>
    private void ImageMouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (p_oE != null) {
        if (p_oE.ClickCount != 1)
          return;
      }
      if (m_bConfigurationMode) {
        if (p_oE == null)
          return;
        if (p_oE.LeftButton != MouseButtonState.Pressed)
          return;
        if (!(p_oSender is Image image))
          return;
        DragFavorite(image);
      }
      else {
        if (p_oSender is UIElement l_oImage) StartProgram(l_oImage);
      }
      
    }

    /// <summary>
    /// Program rectangles and favorite images map to an XML module in different ways: a rectangle's
    /// Uid gives group and module index, while a favorite's position in the toolbar is its index in
    /// the favorites module array. Files run through StartProcess with license checks; folders and
    /// web links start through the shell without them.
    /// </summary>
    private void StartProgram(UIElement p_oSender) {
      if (p_oSender is Rectangle) {
        try {
          // For example, Uid 105000003: GetGroupFromUid ignores the last pair and finds group 5,
          // and 3 - 1 = 2 selects the third module.
          int l_oUid = Convert.ToInt32(p_oSender.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
          int l_iModNumber = l_oUid % 100 - 1;
          string l_strProg = string.Empty;
          string l_strParam = string.Empty;
          bool l_bIgnoreLicense = false;
          if (GetGroupFromUid(l_oUid) is IGroup<IModul> l_oModGroup) {
            l_strProg = Helper.ResolvePlaceholders(l_oModGroup.modul[l_iModNumber].program);
            l_strParam = l_oModGroup.modul[l_iModNumber].param;
            l_bIgnoreLicense = l_oModGroup.modul[l_iModNumber].ignorelicensecheck == 1;
          }
          // Nothing starts when the module has no program, or when the target exists neither as a
          // file, a folder nor a web link.
          if (string.IsNullOrEmpty(l_strProg)) return;
          if (File.Exists(l_strProg)) {
            // An optional start message window appears beside the navigator while the program
            // starts.
            if (!string.IsNullOrWhiteSpace(m_oXmlManager.Settings.startProgramMessage)) {
              String l_strMessage = String.Format("{0} {1}", Helper.HtmlConvert(m_oXmlManager.Settings.startProgramMessage),  Path.GetFileNameWithoutExtension(l_strProg)); 
              StartWindow l_oStartDialog = new StartWindow(MainWin.Left + 200, MainWin.Top + 300, l_strMessage);
              l_oStartDialog.Show();
            }
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = l_strProg;
            l_oProcess.StartInfo.Arguments = l_strParam;
            StartProcess(l_oProcess, l_bIgnoreLicense);
          }
          else if (Directory.Exists(l_strProg)) {
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = l_strProg;
            l_oProcess.Start();
          }
          else if (Helper.IsWebLink(l_strProg)) {
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = l_strProg;
            l_oProcess.Start();
          }
        } catch (Exception ex) {
          if (ex is NullReferenceException || ex is IndexOutOfRangeException || ex is FormatException) {
            // ignored
          } else throw;
        }
      }
      else if (p_oSender is Image) {
        try {
          string strProg = string.Empty;
          string strParam = string.Empty;
          bool bIgnoreLicense = false;
          // The index among FavoritesEntry items matches the index in the favorites module array,
          // which InsertFavEntry, FavDropFromFavorite and DeleteFavEntry keep in step.
          int iIndex = toolBarFav.Items.OfType<FavoritesEntry>().ToList().FindIndex(e => p_oSender.Equals(e.FindName("image1")));
          if (iIndex >= 0) {
            ISection l_oSection = m_oXmlManager.GetSection(Sections.Favorites);
            if (l_oSection == null) return;
            IModul l_oModule = l_oSection.GetSubgroup(0).modul.ElementAtOrDefault(iIndex);
            if (l_oModule != null) { 
              strProg = Helper.ResolvePlaceholders(l_oModule.program);
              strParam = l_oModule.param;
              bIgnoreLicense = l_oModule.ignorelicensecheck == 1;
            }
          }
          if (string.IsNullOrEmpty(strProg)) return;
          if (File.Exists(strProg)) {
            if (!string.IsNullOrWhiteSpace(m_oXmlManager.Settings.startProgramMessage)) {
              String l_strMessage = String.Format("{0} {1}", Helper.HtmlConvert(m_oXmlManager.Settings.startProgramMessage), Path.GetFileNameWithoutExtension(strProg));
              // In compact mode the start message appears at the window corner instead.
              if (expanderTools.Opacity == 0) {
                StartWindow l_oStartDialog = new StartWindow(MainWin.Left - 2, MainWin.Top - 5, l_strMessage);
                l_oStartDialog.Show();
              } else {
                StartWindow l_oStartDialog = new StartWindow(MainWin.Left + 200, MainWin.Top + 300, l_strMessage);
                l_oStartDialog.Show();
              }
            }
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = strProg;
            l_oProcess.StartInfo.Arguments = strParam;
            StartProcess(l_oProcess, bIgnoreLicense);
          }
          else if (Directory.Exists(strProg)) {
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = strProg;
            l_oProcess.Start();
          }
          else if (Helper.IsWebLink(strProg)) {
            var l_oProcess = new Process();
            l_oProcess.StartInfo.FileName = strProg;
            l_oProcess.Start();
          }
        } catch (Exception ex) {
          if (ex is NullReferenceException || ex is IndexOutOfRangeException) {
            // ignored
          } else throw;
        }
      }
    }

    /// <summary>
    /// Runs a blocking drag of a favorite image. While it lasts, every favorite is pinned into the
    /// visible area and the overflow button is hidden, so all of them are reachable drop targets,
    /// and program rows are disabled so they cannot take the drop.
    /// </summary>
    private void DragFavorite(Image p_oImage) {
      var l_oThickness = new Thickness(30, 0, 0, 0);
      for (int e = 0; e < toolBarFav.Items.Count; e++) {
        if (toolBarFav.Items[e] is FavoritesEntry l_FavEntry) {
          l_FavEntry.image1.AllowDrop = true;
          ToolBar.SetOverflowMode(l_FavEntry, OverflowMode.Never);
          // The seventh entry gets extra left spacing while pinned.
          if (e == 6)
            l_FavEntry.FavButton1.Margin = l_oThickness;
        }
      }
      m_oOverflowGrid.Visibility = Visibility.Collapsed;
      foreach (Object l_oElement in progGrid.Children) {
        if (l_oElement is NavigatorElement l_oNavElement) {
          l_oNavElement.IsEnabled = false;
        }
      }
      try {
        var l_DataObject = new DataObject("myApplicationFormat", p_oImage);
        // DoDragDrop returns only after the drop or a cancel; a COMException from the drag is
        // ignored, so the restore below always runs.
        DragDrop.DoDragDrop(this, l_DataObject, DragDropEffects.Move);
      }
      catch (COMException) {
      }
      foreach (Object l_oElement in progGrid.Children) {
        if (l_oElement is NavigatorElement l_oNavElement) {
          l_oNavElement.IsEnabled = true;
        }
      }
      SetFavMargin(8, 0);
      m_oOverflowGrid.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Starts the process, checking its license first when that is possible; returns false when a
    /// license check refuses the start.
    /// </summary>
    private bool StartProcess(Process p_oProcess, bool p_bIgnoreLicense) {
      if (p_oProcess == null)
        throw new ArgumentNullException();
      // License data is re-read from the registry on each start, so changes made in the meantime
      // are seen.
      m_oLicenseModel?.CreateFromRegistry();
      string l_strFileName = p_oProcess.StartInfo.FileName;
      FileVersionInfo l_oFileVersionInfo = FileVersionInfo.GetVersionInfo(l_strFileName);
      // Candidate names are the product name, the internal name and the file name, each without
      // extension.
      IEnumerable<string> l_strProductNames = new List<string> {
        l_oFileVersionInfo.ProductName, l_oFileVersionInfo.InternalName, l_oFileVersionInfo.FileName
      }.Select(Path.GetFileNameWithoutExtension);
      // Version preference: product version, then file version, else null.
      string l_strVersion =
          !string.IsNullOrEmpty(l_oFileVersionInfo.ProductVersion)
              ? l_oFileVersionInfo.ProductVersion
              : !string.IsNullOrEmpty(l_oFileVersionInfo.FileVersion)
                  ? l_oFileVersionInfo.FileVersion
                  : null;
      // Without any name or version no license can be matched, so the file starts without a
      // license check; a .lnk shortcut is first resolved to its target, window style and working
      // directory.
      if (!l_strProductNames.Any(n => !string.IsNullOrWhiteSpace(n)) || string.IsNullOrWhiteSpace(l_strVersion)) {
        if (!string.IsNullOrWhiteSpace(l_strFileName) && string.Equals(Path.GetExtension(l_strFileName), ".lnk", StringComparison.InvariantCultureIgnoreCase)) { // If it is a shortcut, process it.
          p_oProcess.StartInfo.FileName = ShortcutUtils.ResolveShortcut(l_strFileName);
          p_oProcess.StartInfo.WindowStyle = ShortcutUtils.GetwindowState(l_strFileName);
          p_oProcess.StartInfo.WorkingDirectory = ShortcutUtils.GetWorkingdirectory(l_strFileName);
        }
        return p_oProcess.Start();
      }
      // Programs start in their own folder when the path has one.
      string l_strWorkingDirectory = Path.GetDirectoryName(l_strFileName);
      if (!string.IsNullOrEmpty(l_strWorkingDirectory))
        p_oProcess.StartInfo.WorkingDirectory = l_strWorkingDirectory;
      ILicense l_oLicense = null;
      if (!p_bIgnoreLicense && m_oLicenseModel != null) {
        // Each candidate name gets its own copies of name and version because FindLicenseByName
        // takes them by ref, and the first name that yields a license wins. The lookup is skipped
        // when the module asks to ignore the check or when no license model exists.
        l_oLicense = l_strProductNames
                    .Select(name => {
                      string l_strName = name;
                      string l_strLicenseVersion = l_strVersion;
                      return new { name, license = m_oLicenseModel.FindLicenseByName(ref l_strName, ref l_strLicenseVersion) };
                    })
                    .Where(b => b.license != null)
                    .Select(b => b.license)
                    .FirstOrDefault();
      }
      // Programs with no known license start freely.
      if (l_oLicense == null) return p_oProcess.Start();
      // A status with bit value 16 set refuses the start with the trial expired message.
      if (((int)l_oLicense.GetStatus() & 16) != 0) {
        MessageBox.Show(Properties.Resources.TrialExpired, Properties.Resources.LicenseInvalid, MessageBoxButton.OK, MessageBoxImage.Warning);
        return false;
      }
      // The trial reminder shows once per file plus arguments, and only when the program is not
      // already running. For example, 1 day fills the plural suffix with an empty string and 3
      // days with "s".
      string l_strProductRef = l_strFileName + p_oProcess.StartInfo.Arguments;
      if (l_oLicense.IsTrial() && !SingleInstanceHelper.IsProcessRunning(Path.GetFileNameWithoutExtension(l_strFileName)) && !m_oTrialReminder.Contains(l_strProductRef)) {
        m_oTrialReminder.Add(l_strProductRef);
        int iTrialDays = l_oLicense.GetTrialDays();
        string strPeriod = (iTrialDays == 1 ? string.Empty : "s");
        MessageBox.Show(string.Format(Properties.Resources.TrialPeriod, iTrialDays, strPeriod), Properties.Resources.TrialVersion, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      // Only registered or trial licenses may start; any other state shows the invalid license
      // message and returns false.
      if (l_oLicense.IsRegistered() || l_oLicense.IsTrial())
        return p_oProcess.Start(); 
      MessageBox.Show(Properties.Resources.LicenseForProductInvalid, Properties.Resources.LicenseInvalid, MessageBoxButton.OK, MessageBoxImage.Information); 
      return false;
    }

    /// <summary>
    /// Opens, refills or closes the program panel; Uid "0" closes it. SingleSelection groups list
    /// their modules at 370 pixels and ask for the 3D flip. ComposedSelection groups build a
    /// toolbar of subgroups at least 370 pixels wide, and any other group type, such as a subgroup
    /// from a toolbar button, lists its modules. Widths, heights and toolbar opacity then animate
    /// for half a second.
    /// </summary>
    private void AnimateWindow(string p_strUid, bool p_bDo3D) {
      if (string.IsNullOrEmpty(p_strUid))
        return;
      int l_iRecWidth = 0;
      bool l_bToolbarChanged = false;
      bool l_bComposedSelection = false;
      m_bDo3D = false;
      // The program list always starts unscrolled.
      m_iSkipObjects[Sections.Programs] = 0;
      int l_iUid = Convert.ToInt32(p_strUid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      if (l_iUid != 0) {
        m_oLicenseModel?.CreateFromRegistry();
        progGrid.Children.Clear();
        labelProgArrowDown.Visibility = Visibility.Hidden;
        labelProgArrowUp.Visibility = Visibility.Hidden;
        IGroup<IModul> l_oGroup = GetGroupFromUid(l_iUid);
        if (l_oGroup != null) {
          if (l_oGroup is mephystonavigatorSectionGroupGroup l_oCastedGroup) {
            if (l_oCastedGroup.type == "SingleSelection") {
              AddNewProgElements(l_iUid, l_oCastedGroup);
              m_bDo3D = true;
              l_iRecWidth = SMALL_APP_WINDOW_WIDTH;
            }
            else if (l_oCastedGroup.type == "ComposedSelection") {
              if (l_oCastedGroup.group != null && l_oCastedGroup.group.Any()) {
                l_bComposedSelection = true;
              }
              m_iProgNumberOfVisibleObjects = 0;
              toolBarGroupPanel.Children.Clear();
              // Panel width grows by 95 per shown toolbar; for example, three visible subgroups
              // give 285, which is raised to the 370 minimum.
              int l_iPanelWidth = BuildProgramGroupToolbar(l_iUid, l_oCastedGroup);
              l_iRecWidth = Math.Max(SMALL_APP_WINDOW_WIDTH, l_iPanelWidth);
              m_bDo3D = true;
              l_bToolbarChanged = true;
            }
          }
          else {
            AddNewProgElements(l_iUid, l_oGroup);
            l_iRecWidth = m_iApplicationWindowWidth;
            l_bToolbarChanged = true;
          }
          // Rows are 10 pixels narrower than the panel.
          foreach (NavigatorElement navElem in progGrid.Children.OfType<NavigatorElement>())
            navElem.SetWidth(l_iRecWidth - 10);
        }
      }
      m_iVisualObjects[Sections.Programs] = m_iProgNumberOfVisibleObjects;
      if (l_iUid == 0) {
        l_iRecWidth = 0;
        buttonNext.Visibility = Visibility.Hidden;
        buttonPrevious.Visibility = Visibility.Hidden;
      }
      else
        SetNextPreviousGroupButtons();

      // The computed width is used only when a toolbar or a module list replaced the content;
      // otherwise the window targets 370 pixels.
      int l_iWindowWidth = l_bToolbarChanged ? l_iRecWidth : SMALL_APP_WINDOW_WIDTH;
      var l_oAnimation = new DoubleAnimation {
        From = m_iApplicationWindowWidth,
        To = l_iWindowWidth,
        Duration = msro_o500MilliSeconds
      };
      // A width of 0 closes the panel.
      if (l_iRecWidth == 0) {
        l_oAnimation.To = 0;
      }
      Thickness fWhiteMargin = programGrid.Margin;
      Thickness fRedMargin = programGrid.Margin;
      BackLight.Width = l_bToolbarChanged ? l_iRecWidth : 0;
      // The program grid's top margin is 82 without a toolbar and 192 with one, leaving room for
      // the subgroup toolbars; the toolbar panel fades out or in to match.
      fWhiteMargin.Left = 371;
      fRedMargin.Left = 371;
      if (!l_bToolbarChanged || l_iRecWidth == 0) {
        fRedMargin.Top = 82;
        var l_oAnimation2 = new DoubleAnimation {
          From = 1,
          To = 0,
          Duration = msro_o500MilliSeconds
        };
        if (toolBarGroupPanel.Opacity > 0.001)
          toolBarGroupPanel.BeginAnimation(OpacityProperty, l_oAnimation2);
      }
      else {
        fRedMargin.Top = 192;
        var l_oAnimation2 = new DoubleAnimation {
          From = 0,
          To = 1,
          Duration = msro_o500MilliSeconds
        };
        toolBarGroupPanel.Visibility = Visibility.Visible;
        if (toolBarGroupPanel.Opacity != 1)
          toolBarGroupPanel.BeginAnimation(OpacityProperty, l_oAnimation2);
      }
      // From and To are the same, so the margin jumps to the new value and holds it for the
      // duration.
      var l_oThicknessAnimation = new ThicknessAnimation {
        From = fRedMargin,
        To = fRedMargin,
        Duration = msro_o500MilliSeconds
      };
      lblGroupName.BeginAnimation(WidthProperty, l_oAnimation);
      rectD1a.BeginAnimation(WidthProperty, l_oAnimation);
      rectD1b.BeginAnimation(WidthProperty, l_oAnimation);
      rectD1c.BeginAnimation(WidthProperty, l_oAnimation);
      rectD2d.BeginAnimation(WidthProperty, l_oAnimation);
      programGrid.Visibility = l_iRecWidth == 0 ? Visibility.Hidden : Visibility.Visible;
      programGrid.BeginAnimation(MarginProperty, l_oThicknessAnimation);
      m_iApplicationWindowWidth = l_iRecWidth;
      // Panel height counts at most 10 rows of 52 pixels. For example, 3 modules give 3*52+20 =
      // 176; with a toolbar they give 3*52+15+115 = 286, or 95 when no module shows.
      int l_iNavigatorButtonCount = m_iProgNumberOfVisibleObjects;
      if (l_iNavigatorButtonCount > MAX_NUMBER_OF_PROGRAM_OBJECTS)
        l_iNavigatorButtonCount = MAX_NUMBER_OF_PROGRAM_OBJECTS;
      var l_oDoubleAnimationNavigator = new DoubleAnimation {
        To = l_iNavigatorButtonCount * 52 + 20,
        Duration = msro_o500MilliSeconds
      };
      if (l_bToolbarChanged) {
        l_oDoubleAnimationNavigator.To = l_iNavigatorButtonCount == 0 ? 95 : l_iNavigatorButtonCount * 52 + 15 + 115;
      }
      if (l_iRecWidth == 0) {
        l_oDoubleAnimationNavigator.From = rectD2d.Height;
        l_oDoubleAnimationNavigator.To = 0;
      }
      rectD2d.BeginAnimation(HeightProperty, l_oDoubleAnimationNavigator);

      l_oDoubleAnimationNavigator.To += 74; // adapted according to controls in the main window
      Storyboard.SetTargetName(l_oDoubleAnimationNavigator, rectD1a.Name);
      Storyboard.SetTargetProperty(l_oDoubleAnimationNavigator, new PropertyPath(HeightProperty));
      // The storyboard on rectD1a drives completion: AnimateWindowCompleted makes the hidden rows
      // visible once the panel has grown.
      var l_oStoryBoard3 = new Storyboard { Children = { l_oDoubleAnimationNavigator } };
      l_oStoryBoard3.Completed += AnimateWindowCompleted;
      l_oStoryBoard3.Begin(rectD1a);
      // The 3D flip runs only when the group asked for it and the caller allowed it, and never in
      // config mode.
      if (m_bDo3D & p_bDo3D) {
        if (!m_bConfigurationMode) {
          MasterTransform3D();
        }
        m_bDo3D = false;
      }
      // Rows stay hidden while the panel resizes.
      foreach (UIElement l_oElement in progGrid.Children) {
        l_oElement.Visibility = Visibility.Hidden;
      }
      // A composed group at once shows the modules of its first toolbar's main button by
      // simulating a click on it. Without 3D, the click is skipped when that button belongs to the
      // same top-level group as the pinned one; Uid / 1000000 compares the section and group
      // digits.
      if (l_bComposedSelection && !m_bConfigurationMode) {
        if (!(toolBarGroupPanel.Children[0] is ToolBar l_oToolbar))
          return;
        if (!(l_oToolbar.Items[0] is ToolBarGroupButton l_oToolBarGroupButtonMain))
          return;
        Button l_oButton = (l_oToolBarGroupButtonMain).GroupButton;
        if (l_oButton == null)
          return;
        if (!p_bDo3D && Convert.ToInt32(l_oButton.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS) / 1000000 == Convert.ToInt32(m_strLastClicked, MAX_NUMBER_OF_PROGRAM_OBJECTS) / 1000000) return;
        GroupButtonClick(l_oButton, null);
      }
    }

    /// <summary>
    /// Reveals the rows once the panel animation ends and lays them out; a closed panel keeps its
    /// down arrow hidden.
    /// </summary>
    private void AnimateWindowCompleted(object p_oSender, EventArgs p_oE) {
      foreach (UIElement l_oElement in progGrid.Children.OfType<UIElement>())
        l_oElement.Visibility = Visibility.Visible;
      if (progGrid.Children.Count > 0)
        ShowElements(Sections.Programs);
      if (m_iApplicationWindowWidth == 0)
        labelProgArrowDown.Visibility = Visibility.Hidden;
    }

    /// <summary>
    /// Startup: the window zooms in over one second and the panel is set to its closed state.
    /// Tooltips are loaded from the XML settings; a failure there shuts the application down. Then
    /// the favorites and both group lists are built, and expander state, scroll offsets, position
    /// and window state are restored from settings.
    /// </summary>
    private void Window_Loaded(object p_oSender, RoutedEventArgs p_oE) {
      TimeSpan l_oTimeSpan = TimeSpan.Parse("0:0:1");
      var l_oScaleAnimation = new DoubleAnimation {
        From = 0,
        To = 1,
        Duration = l_oTimeSpan
      };
      var l_oScaleAnimationCenter = new DoubleAnimation {
        From = 0,
        Duration = l_oTimeSpan
      };
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, l_oScaleAnimation);
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, l_oScaleAnimation);
      Master.RenderTransform.BeginAnimation(ScaleTransform.CenterXProperty, l_oScaleAnimationCenter);
      Master.RenderTransform.BeginAnimation(ScaleTransform.CenterYProperty, l_oScaleAnimationCenter);
      AnimateWindow("0", true);
      buttonClose2.Visibility = Visibility.Hidden;
      buttonMax2.Visibility = Visibility.Hidden;
      imageLogo2.Visibility = Visibility.Hidden;
      rectToolbar0.Visibility = Visibility.Hidden;
      try {
        buttonConfig.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoConfig);
        buttonMin.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoMinimize);
        buttonCloseHidden.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoClose);
        buttonClose.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoClose);
        buttonClose2.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoClose);
        buttonMax2.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoShowFullNavigator);
        imageLogo2.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoMIMENIXLogo);
        labelMephysto.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoAbout);
        imageLogo.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.infoMIMENIXLogo);
      } catch (Exception ex) {
        Helper.ShowMessageOnStartup("Failed to launch, please check Navigator.xml:\n" + ex.Message);
        Close();
        Application.Current.Shutdown();
        return;
      }

      if (m_oXmlManager.Settings.quickSwitchNext != null) {
        buttonNext.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.quickSwitchNext);
      }
      if (m_oXmlManager.Settings.quickSwitchPrevious != null) {
        buttonPrevious.ToolTip = Helper.HtmlConvert(m_oXmlManager.Settings.quickSwitchPrevious);
      }
      LoadToolbarFav();
      // AddNewGroupElement uses this counter for row margins, so it restarts for each section.
      m_iAppNumberOfVisibleObjects = 0;
      ISection l_oSection = m_oXmlManager.GetSection(Sections.Applications);
      if (l_oSection != null) {
        try {
          int l_iMaxNumber = l_oSection.GetSubgroupCount();
          for (int l_iNumber = 0; l_iNumber < l_iMaxNumber; l_iNumber++)
            AddNewGroupElement(Sections.Applications);
        } catch (NullReferenceException) {
          // ignored
        }
        ShowElements(Sections.Applications);
      }
      m_iAppNumberOfVisibleObjects = 0;
      l_oSection = m_oXmlManager.GetSection(Sections.Toolbox);
      if (l_oSection != null) {
        try {
          int l_iMaxNumber2 = l_oSection.GetSubgroupCount();
          for (int l_iNumber2 = 0; l_iNumber2 < l_iMaxNumber2; l_iNumber2++)
            AddNewGroupElement(Sections.Toolbox);
        } catch (NullReferenceException) {
          // ignored
        }
      }
      ShowElements(Sections.Toolbox);
      // Set only now, so the expander changes below re-lay out both lists.
      m_bWindowLoaded = true;
      expanderFavorites.IsExpanded = true;
      msro_oNavigatorSettings.Reload();
      int l_iSkipApplicationElements = msro_oNavigatorSettings.skipApplicationElements;
      int l_iSkipToolBoxElements = msro_oNavigatorSettings.skipToolBoxElements;
      // Saved offsets are applied before and again after the expander calls, because those calls
      // run ShowElements, which can clamp the offsets.
      m_iSkipObjects[Sections.Applications] = l_iSkipApplicationElements;
      m_iSkipObjects[Sections.Toolbox] = l_iSkipToolBoxElements;
      expanderApplications.IsExpanded = msro_oNavigatorSettings.expandApplication;
      if (expanderApplications.IsExpanded)
        ExpanderExpanded(expanderApplications, null);
      expanderTools.IsExpanded = msro_oNavigatorSettings.expandToolBox;
      if (expanderTools.IsExpanded)
        ExpanderExpanded(expanderTools, null);
      m_iSkipObjects[Sections.Applications] = l_iSkipApplicationElements;
      m_iSkipObjects[Sections.Toolbox] = l_iSkipToolBoxElements;
      MainWin.Left = msro_oNavigatorSettings.mainLeft;
      MainWin.Top = msro_oNavigatorSettings.mainTop;
      // State codes match those written by ButtonCloseClick; code 3 moves the window up 162 pixels
      // before compact mode shifts it again.
      switch (msro_oNavigatorSettings.windowState) {
        case 1:
          MainWin.WindowState = WindowState.Minimized;
          break;

        case 2:
          MainWin.WindowState = WindowState.Maximized;
          break;

        case 3: {
          MainWin.Top -= 162;
          ButtonMin2Click();
          break;
        }
      }
    }

    /// <summary>
    /// Minimizes the window; a null sender does nothing.
    /// </summary>
    private void ButtonMinClick(object p_oSender, RoutedEventArgs p_oE) {
      if (p_oSender == null)
        return;
      if (p_oSender is Button l_oSender) l_oSender.Visibility = Visibility.Visible;
      WindowState = WindowState.Minimized;
    }

    /// <summary>
    /// Module rows are children of progGrid in Uid order, so the last Uid pair minus one is the
    /// child index; AppDrop renumbers Uids after reordering to keep this true.
    /// </summary>
    private void AppMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!(p_oSender is Rectangle l_oRect))
        return;
      int l_iUid = Convert.ToInt32(l_oRect.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      if (!(progGrid.Children[(l_iUid % 100 - 1)] is NavigatorElement l_oRectangle))
        return;
      l_oRectangle.SelectAnimated();
    }

    /// <summary>
    /// Same lookup as AppMouseEnter, with a bounds check so a stale Uid does nothing.
    /// </summary>
    private void AppMouseLeave(object p_oSender, MouseEventArgs p_oE) {
      if (!(p_oSender is Rectangle l_oRect))
        return;
      int l_iUid = Convert.ToInt32(l_oRect.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      int iElement = l_iUid % 100 - 1;
      if (iElement >= progGrid.Children.Count)
        return;
      if (!(progGrid.Children[iElement] is NavigatorElement l_oRectangle))
        return;
      l_oRectangle.DeselectAnimated();
    }

    /// <summary>
    /// Keyboard: Escape closes an open panel, Ctrl+T toggles Topmost, and Delete in config mode
    /// removes the favorite under the mouse after confirmation.
    /// </summary>
    private void MainGridKeyDown(object p_oSender, KeyEventArgs p_oE) {
      if (p_oE == null)
        return;
      if (!m_bConfigurationMode) // if not in config mode, the favourites can be clocked (by pressing the value of their position on the keyboard)
      {
        // Helper.GetNumberFromKey gives the favorite index for the key; a negative result or an
        // index past the last favorite starts nothing.
        int index = Helper.GetNumberFromKey(p_oE.Key);
        if (index >= 0 && toolBarFav.Items.Count > index)
          if (toolBarFav.Items[index] is FavoritesEntry l_FavEntry) {
            Image l_oSender = l_FavEntry.FindName("image1") as Image;
            if (l_oSender != null) StartProgram(l_oSender);
            return;
          }
      }
      // Outside config mode, Escape goes through the 3D grid handler, which rotates the view back;
      // its null event counts as a click just below the drag border.
      if (p_oE.Key == Key.Escape && m_iApplicationWindowWidth != 0) {
        if (m_bConfigurationMode) {
          AnimateWindow("0", false);
          m_strLastClicked = string.Empty;
        }
        else {
          MasterRotater3DTransitionGrid_MouseLeftButtonDown(null, null);
        }
      }
      if (p_oE.Key == Key.T)
        if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
          Topmost = !Topmost;
      if ((p_oE.Key == Key.Delete) && m_bConfigurationMode) {
        // delete an entry from the favourites list
        int index;
        // The loop stops at the entry under the mouse; index is then that entry's position in both
        // the toolbar and the module array.
        FavoritesEntry l_oEntry = null;
        for (index = 0; index < toolBarFav.Items.Count; index++) {
          l_oEntry = toolBarFav.Items[index] as FavoritesEntry;
          if (l_oEntry != null && l_oEntry.IsMouseOver)
            break;
        }
        if (l_oEntry == null) return;
        ISection l_oFavSection = m_oXmlManager.GetSection(Sections.Favorites);
        if (l_oFavSection == null) return;
        mephystonavigatorSectionGroupGroup l_oFavGroup = l_oFavSection.GetSubgroup(0);
        if (l_oFavGroup == null) return;
        if (l_oFavGroup.modul == null || l_oFavGroup.modul.Length <= index) return;
        mephystonavigatorSectionGroupGroupModul currentDataRow = l_oFavGroup.modul[index];
        // The dialog's x follows the entry slot, with indices above 6 clamped to 6. For example,
        // index 2 gives left + 3*56 - 30 = left + 138.
        Point buttonPosition = new Point(expanderApplications.Margin.Left + ((index > 6 ? 6 : index) + 1) * 56 - 30, expanderApplications.Margin.Top + 15);
        Point screenPosition = PointToScreen(buttonPosition);
        MimenixDialog l_oDialogForm = new MimenixDialog(screenPosition.X, screenPosition.Y, Helper.HtmlConvert(m_oXmlManager.Settings.popupDeleteFavorites) + "\n" + currentDataRow.name + "?", Helper.HtmlConvert(m_oXmlManager.Settings.textDelete), Helper.HtmlConvert(m_oXmlManager.Settings.textCancel));
        l_oDialogForm.ShowDialog();
        if (l_oDialogForm.DialogResult != true)
          return;
        // confirmed
        DeleteFavEntry(l_oEntry);
      }
    }

    /// <summary>
    /// Switches to compact mode: only the favorites toolbar stays visible, with a red border.
    /// Position and toolbar margin are saved for ButtonMax2Click, with negative coordinates clamped
    /// to 0.
    /// </summary>
    private void ButtonMin2Click() {
      toolBarFav.Width = 338;
      MainWin.MaxHeight = 1000;
      var fEntryMargin = new Thickness(2, 0, 0, 0);
      foreach (Button l_FavEntry in toolBarFav.Items.OfType<Button>()) {
        l_FavEntry.Margin = fEntryMargin;
      }
      expanderTools.Opacity = 0;
      expanderApplications.Opacity = 0;
      CanvasRightSide.Opacity = 0;
      programGrid.Opacity = 0;
      rectangle1.Opacity = 0;
      rectangle2.Opacity = 0;
      labelMephysto.Opacity = 0;
      label1invers.Opacity = 0;
      label3invers.Opacity = 0;
      label3.Opacity = 0;
      buttonClose.Opacity = 0;
      buttonMin.Opacity = 0;
      labelRegistrated.Opacity = 0;
      expanderFavorites.Opacity = 0;
      buttonMin.Visibility = Visibility.Hidden;
      buttonClose.Visibility = Visibility.Hidden;
      buttonConfig.Visibility = Visibility.Hidden;
      buttonClose2.Visibility = Visibility.Visible;
      buttonMax2.Visibility = Visibility.Visible;
      rectToolbar0.Visibility = Visibility.Visible;
      rectToolbar1.Visibility = Visibility.Visible;
      rectToolbar2.Visibility = Visibility.Hidden;
      imageLogo.Visibility = Visibility.Hidden;
      imageLogo2.Visibility = Visibility.Visible;
      labelMessage.Visibility = Visibility.Hidden;
      m_fMainWinLeft = MainWin.Left < 0 ? 0 : MainWin.Left;
      m_fMainWinTop = MainWin.Top < 0 ? 0 : MainWin.Top;
      m_oToolbarMargin = Toolbar1Grid.Margin;
      Thickness l_oExpanderFavoriteMargin = expanderFavorites.Margin;
      Thickness l_oMasterMargin = Master.Margin;
      // For example, favorites top 100, height 30 and Master top 10 give -140, so the window moves
      // down by 140 and the toolbar grid gets top margin -90.
      l_oExpanderFavoriteMargin.Top = -l_oExpanderFavoriteMargin.Top - expanderFavorites.Height - l_oMasterMargin.Top;
      MainWin.Top -= l_oExpanderFavoriteMargin.Top;
      l_oExpanderFavoriteMargin.Top += 50;
      Toolbar1Grid.Margin = l_oExpanderFavoriteMargin;
      toolBarFav.BorderBrush = msro_oMimenixRed;
      toolBarFav.BorderThickness = new Thickness(5, 5, 0, 5);
      SetFavMargin(2, 0);
    }

    /// <summary>
    /// Leaves compact mode by undoing ButtonMin2Click: it restores opacities, buttons, the saved
    /// position and the toolbar margin, and the right-end filler shows only with six or fewer
    /// favorites.
    /// </summary>
    private void ButtonMax2Click(object p_oSender, RoutedEventArgs p_oE) {
      toolBarFav.Width = 371;
      MainWin.MaxHeight = 820;
      var fEntryMargin = new Thickness(8, 0, 0, 0);
      foreach (Object l_FavEntry in toolBarFav.Items) {
        if (l_FavEntry is Button l_oButton) {
          l_oButton.Margin = fEntryMargin;
        }
      }
      expanderTools.Opacity = 1;
      expanderApplications.Opacity = 1;
      CanvasRightSide.Opacity = 1;
      programGrid.Opacity = 1;
      rectangle1.Opacity = 1;
      rectangle2.Opacity = 1;
      labelMephysto.Opacity = 1;
      label1invers.Opacity = 0.3;
      label3.Opacity = 1;
      label3invers.Opacity = 0.3;
      buttonClose.Opacity = 1;
      imageLogo.Opacity = 1;
      buttonMin.Opacity = 1;
      labelRegistrated.Opacity = 1;
      expanderFavorites.Opacity = 1;
      buttonMin.Visibility = Visibility.Visible;
      buttonClose.Visibility = Visibility.Visible;
      buttonConfig.Visibility = Visibility.Visible;
      buttonClose2.Visibility = Visibility.Hidden;
      buttonMax2.Visibility = Visibility.Hidden;
      imageLogo.Visibility = Visibility.Visible;
      imageLogo2.Visibility = Visibility.Hidden;
      rectToolbar0.Visibility = Visibility.Hidden;
      rectToolbar1.Visibility = Visibility.Hidden;
      if (toolBarFav.Items.Count < MAX_NUMBER_OF_FAVORITES_MAIN + 1)
        rectToolbar2.Visibility = Visibility.Visible;
      labelMessage.Visibility = Visibility.Visible;
      MainWin.Left = m_fMainWinLeft;
      MainWin.Top = m_fMainWinTop;
      Toolbar1Grid.Margin = m_oToolbarMargin;
      toolBarFav.BorderBrush = msro_oTransparent;
      toolBarFav.BorderThickness = new Thickness(0, 0, 0, 0);
      SetFavMargin(8, 0);
    }

    /// <summary>
    /// Clicking an expander header (the top 31 pixels) while a group is pinned unpins it and closes
    /// the program panel.
    /// </summary>
    private void ExpanderMouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (m_strLastClicked == string.Empty) return;
      if (!(p_oSender is Expander l_oSender))
        return;
      if (!(p_oE.GetPosition(l_oSender).Y < 31))
        return;
      string l_strLast = m_strLastClicked;
      m_strLastClicked = string.Empty;
      foreach (NavigatorElement element in GetElementsFromAppsOrTools()) {
        if (l_strLast == element.rectA1c.Uid) ImageMouseLeave(element.rectA1c, null);
      }
      AnimateWindow("0", true);
    }

    /// <summary>
    /// Hover scrolling: each step scrolls one row and starts a half-second animation whose value
    /// never changes, used only as a timer. Its completion re-enables scrolling and steps again if
    /// the pointer is still on the arrow, so holding the pointer there scrolls continuously. The
    /// same pattern repeats for up and for the other lists.
    /// </summary>
    private void LabelAppArrowDownMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bAppScrollingCompleted)
        return;
      // Stops once every laid-out row has been scrolled past; ShowElements then clamps the offset
      // so the last rows stay shown.
      if (m_iSkipObjects[Sections.Applications] >= m_iVisualObjects[Sections.Applications]) return;
      m_bAppScrollingCompleted = false;
      m_iSkipObjects[Sections.Applications]++;
      ShowElements(Sections.Applications);
      var l_oDoubleAnimation = new DoubleAnimation {
        From = labelAppArrowDown.Width,
        To = labelAppArrowDown.Width,
        Duration = msro_o500MilliSeconds
      };
      l_oDoubleAnimation.Completed += LabelAppArrowDownMouseEnterCompleted;
      labelAppArrowDown.BeginAnimation(WidthProperty, l_oDoubleAnimation);
    }

    private void LabelAppArrowDownMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bAppScrollingCompleted = true;
      if (labelAppArrowDown.IsMouseOver) LabelAppArrowDownMouseEnter(null, null);
    }

    private void LabelAppArrowUpMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bAppScrollingCompleted)
        return;
      // Cannot scroll above the first row.
      if (m_iSkipObjects[Sections.Applications] <= 0)
        return;
      m_bAppScrollingCompleted = false;
      m_iSkipObjects[Sections.Applications]--;
      var l_oDoubleAnimation = new DoubleAnimation {
        From = labelAppArrowUp.Width,
        To = labelAppArrowUp.Width,
        Duration = msro_o500MilliSeconds
      };
      l_oDoubleAnimation.Completed += LabelAppArrowUpMouseEnterCompleted;
      // Only the Completed event of this timer animation matters; the label it runs on is not
      // changed by it.
      labelAppArrowDown.BeginAnimation(WidthProperty, l_oDoubleAnimation);
      ShowElements(Sections.Applications);
    }

    private void LabelAppArrowUpMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bAppScrollingCompleted = true;
      if (labelAppArrowUp.IsMouseOver) LabelAppArrowUpMouseEnter(null, null);
    }

    /// <summary>
    /// Toolbox version of the hover scroll down, paced by the same half-second timer.
    /// </summary>
    private void LabelToolsArrowDownMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bToolsScrollingCompleted)
        return;
      if (m_iSkipObjects[Sections.Toolbox] >= m_iVisualObjects[Sections.Toolbox]) return;
      m_bToolsScrollingCompleted = false;
      m_iSkipObjects[Sections.Toolbox]++;
      ShowElements(Sections.Toolbox);
      var l_oDoubleAnimation = new DoubleAnimation {
        From = labelToolsArrowDown.Width,
        To = labelToolsArrowDown.Width,
        Duration = msro_o500MilliSeconds
      };
      l_oDoubleAnimation.Completed += LabelToolsArrowDownMouseEnterCompleted;
      labelToolsArrowDown.BeginAnimation(WidthProperty, l_oDoubleAnimation);
    }

    private void LabelToolsArrowDownMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bToolsScrollingCompleted = true;
      if (labelToolsArrowDown.IsMouseOver) LabelToolsArrowDownMouseEnter(null, null);
    }

    /// <summary>
    /// Toolbox version of the hover scroll up.
    /// </summary>
    private void LabelToolsArrowUpMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bToolsScrollingCompleted)
        return;
      if (m_iSkipObjects[Sections.Toolbox] <= 0)
        return;
      m_bToolsScrollingCompleted = false;
      m_iSkipObjects[Sections.Toolbox]--;
      var l_oDoubleAnimation = new DoubleAnimation {
        From = labelToolsArrowUp.Width,
        To = labelToolsArrowUp.Width,
        Duration = msro_o500MilliSeconds
      };
      l_oDoubleAnimation.Completed += LabelToolsArrowUpMouseEnterCompleted;
      labelToolsArrowDown.BeginAnimation(WidthProperty, l_oDoubleAnimation);
      ShowElements(Sections.Toolbox);
    }

    private void LabelToolsArrowUpMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bToolsScrollingCompleted = true;
      if (labelToolsArrowUp.IsMouseOver) LabelToolsArrowUpMouseEnter(null, null);
    }

    /// <summary>
    /// Program list version of the hover scroll down; its offset is reset to 0 each time
    /// AnimateWindow refills the panel.
    /// </summary>
    private void LabelProgArrowDownMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bProgScrollingCompleted)
        return;
      if (m_iSkipObjects[Sections.Programs] >= m_iVisualObjects[Sections.Programs]) return;
      m_bProgScrollingCompleted = false;
      m_iSkipObjects[Sections.Programs]++;
      ShowElements(Sections.Programs);
      var l_oDoubleAnimation = new DoubleAnimation {
        From = labelProgArrowDown.Width,
        To = labelProgArrowDown.Width,
        Duration = msro_o500MilliSeconds
      };
      l_oDoubleAnimation.Completed += LabelProgArrowDownMouseEnterCompleted;
      labelProgArrowDown.BeginAnimation(WidthProperty, l_oDoubleAnimation);
    }

    private void LabelProgArrowDownMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bProgScrollingCompleted = true;
      if (labelProgArrowDown.IsMouseOver) LabelProgArrowDownMouseEnter(null, null);
    }

    /// <summary>
    /// Program list version of the hover scroll up.
    /// </summary>
    private void LabelProgArrowUpMouseEnter(object p_oSender, MouseEventArgs p_oE) {
      if (!m_bProgScrollingCompleted)
        return;
      if (m_iSkipObjects[Sections.Programs] <= 0)
        return;
      m_bProgScrollingCompleted = false;
      m_iSkipObjects[Sections.Programs]--;
      var dda = new DoubleAnimation {
        From = labelProgArrowUp.Width,
        To = labelProgArrowUp.Width,
        Duration = msro_o500MilliSeconds
      };
      dda.Completed += LabelProgArrowUpMouseEnterCompleted;
      labelProgArrowDown.BeginAnimation(WidthProperty, dda);
      ShowElements(Sections.Programs);
    }

    private void LabelProgArrowUpMouseEnterCompleted(object p_oSender, EventArgs p_oE) {
      m_bProgScrollingCompleted = true;
      if (labelProgArrowUp.IsMouseOver) LabelProgArrowUpMouseEnter(null, null);
    }



    /// <summary>
    /// Toggles config mode; entering needs confirmation in a dialog, and leaving closes an open
    /// panel. Both directions rebuild the application and toolbox grids, because AddNewGroupElement
    /// shows hidden groups only in config mode. They also show or hide the visible-state labels and
    /// enable dropping on the favorites toolbar.
    /// </summary>
    private void ButtonConfigClick(object p_oSender, RoutedEventArgs p_oE) {
      if (!(p_oSender is Button l_oSender))
        return;
      if (m_bConfigurationMode) {
        if (l_oSender.Template.FindName("glassCube", l_oSender) is Rectangle l_oRectangle)
          l_oRectangle.Opacity = 0;
        l_oSender.Foreground = Brushes.Black;
        m_bConfigurationMode = false;
        BackLight.Visibility = Visibility.Hidden;
        if (m_iApplicationWindowWidth != 0) {
          AnimateWindow("0", false);
          m_strLastClicked = string.Empty;
        }
      }
      else {
        var l_oMimenixDialog = new MimenixDialog(MainWin.Left + buttonConfig.Margin.Left,
                                         MainWin.Top + buttonConfig.Margin.Top + buttonConfig.Height + 30,
                                         Helper.HtmlConvert(m_oXmlManager.Settings.questionEnterConfig),
                                         Helper.HtmlConvert(m_oXmlManager.Settings.textOk),
                                         Helper.HtmlConvert(m_oXmlManager.Settings.textCancel));
        l_oMimenixDialog.ShowDialog();
        if (l_oMimenixDialog.DialogResult != true)
          return;
        if (l_oSender.Template.FindName("glassCube", l_oSender) is Rectangle l_oRectangle)
          l_oRectangle.Opacity = 1;
        l_oSender.Foreground = msro_oMimenixRed;
        m_bConfigurationMode = true;
        BackLight.Visibility = Visibility.Visible;
      }
      var l_oVisibility = new Visibility();
      if (m_bConfigurationMode) l_oVisibility = Visibility.Visible;
      else l_oVisibility = Visibility.Hidden;
      // In config mode, or with more than six favorites, the overflow button shows and the filler
      // rectangles shrink.
      if (m_oOverflowGrid != null) {
        if (toolBarFav.Items.Count < MAX_NUMBER_OF_FAVORITES_MAIN + 1 && !m_bConfigurationMode) {
          m_oOverflowGrid.Visibility = Visibility.Collapsed;
          rectToolbar1.Margin = new Thickness(323, 127, 0, 0);
          rectToolbar1.Width = 45;
          rectToolbar2.Visibility = Visibility.Visible;
        }
        else {
          m_oOverflowGrid.Visibility = Visibility.Visible;
          rectToolbar1.Margin = new Thickness(336, 127, 0, 0);
          rectToolbar1.Width = 32;
          rectToolbar2.Visibility = Visibility.Hidden;
        }
      }
      applicationGrid.Children.Clear();
      m_iAppNumberOfVisibleObjects = 0;
      ISection l_oSection = m_oXmlManager.GetSection(Sections.Applications);
      if (l_oSection != null) {
        int l_iMaxNumber = l_oSection.GetSubgroupCount();
        for (int l_iNumber = 0; l_iNumber < l_iMaxNumber; l_iNumber++)
          AddNewGroupElement(Sections.Applications);
      }
      ShowElements(Sections.Applications);
      ExpanderExpanded(expanderApplications, null);
      toolsGrid.Children.Clear();
      m_iAppNumberOfVisibleObjects = 0;
      l_oSection = m_oXmlManager.GetSection(Sections.Toolbox);
      if (l_oSection != null) {
        int l_iMaxNumber2 = l_oSection.GetSubgroupCount();
        for (int l_iNumber2 = 0; l_iNumber2 < l_iMaxNumber2; l_iNumber2++)
          AddNewGroupElement(Sections.Toolbox);
      }
      ShowElements(Sections.Toolbox);
      ExpanderExpanded(expanderTools, null);
      foreach (NavigatorElement l_oNavElement in GetElementsFromAppsOrTools()) {
        l_oNavElement.labelVisibleState.Visibility = l_oVisibility;
      }
      toolBarFav.AllowDrop = m_bConfigurationMode;
    }

    /// <summary>
    /// A right click in config mode toggles the visibility of a group rectangle, a subgroup button
    /// or label, or a module row, and writes the visible byte to the XML. The Uid's last pair says
    /// which: 0 means the group itself, any other value the module at that position.
    /// </summary>
    private void ObjectMouseRightButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (!m_bConfigurationMode)
        return;
      Label l_oVisState = new Label();
      Rectangle l_oRect;
      l_oRect = p_oSender as Rectangle;
      if (l_oRect != null) {
        var l_oNavElement = GetElementsFromAppsOrTools().FirstOrDefault(e => l_oRect.Equals(e.rectA1c));
        if (l_oNavElement != null) l_oVisState = l_oNavElement.labelVisibleState;
      }
      Button l_oToolBarButton = null;
      Label l_oLabelForm = p_oSender as Label;
      // A label inside a toolbar button's grid stands for that grid's first child button.
      if (l_oLabelForm != null && l_oLabelForm.Parent is Grid)
        l_oToolBarButton = (l_oLabelForm.Parent as Grid).Children[0] as Button;
      else if (p_oSender is Button)
        l_oToolBarButton = p_oSender as Button;
      string l_strNewStateCharacter = WEBDINGS_CROSS;
      // The main button and its overflow copy share a Uid, so every label with that Uid is
      // flipped; l_strNewStateCharacter becomes WEBDINGS_CHECKED only when a label turned checked.
      if (l_oToolBarButton != null)
        foreach (Label l_oLabel in toolBarGroupPanel.Children.OfType<ToolBar>()
                                  .SelectMany(t => t.Items.OfType<ToolBarGroupButton>(), (toolbar, button) => new { toolbar, button })
                                  .Where(b => b.button.GroupButton.Uid == l_oToolBarButton.Uid)
                                  .Select(b => b.button.labelMulti)) {
          if ((string)l_oLabel.Content == WEBDINGS_CROSS) {
            l_oLabel.Content = WEBDINGS_CHECKED;
            l_oLabel.Foreground = Brushes.Green;
            l_strNewStateCharacter = WEBDINGS_CHECKED;
          }
          else {
            l_oLabel.Content = WEBDINGS_CROSS;
            l_oLabel.Foreground = msro_oMimenixRed;
          }
          l_oVisState = l_oLabel;
        }
      NavigatorElement l_oNavigatorElement = progGrid.Children.OfType<NavigatorElement>().FirstOrDefault(e => p_oSender.Equals(e.rectA1c));
      if (l_oNavigatorElement != null) l_oVisState = l_oNavigatorElement.labelVisibleState;
      if (l_oVisState == null)
        return;
      if (l_oToolBarButton == null) {
        if ((string)l_oVisState.Content == WEBDINGS_CROSS) {
          l_oVisState.Content = WEBDINGS_CHECKED;
          l_oVisState.Foreground = Brushes.Green;
          l_strNewStateCharacter = WEBDINGS_CHECKED;
        }
        else {
          l_oVisState.Content = WEBDINGS_CROSS;
          l_oVisState.Foreground = msro_oMimenixRed;
          l_strNewStateCharacter = WEBDINGS_CROSS;
        }
      }
      // For example, rectangle Uid 105000000 ends in 00 and sets the group's visible byte, while
      // 105000003 sets it on module index 2.
      int l_iUid = 0;
      if (l_oToolBarButton != null)
        l_iUid = Convert.ToInt32(l_oToolBarButton.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      if (l_oRect != null)
        l_iUid = Convert.ToInt32(l_oRect.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      if (l_iUid == 0)
        return;
      int l_iSubUid = l_iUid % 100;
      IGroup<IModul> l_oGroup = GetGroupFromUid(l_iUid);
      if (l_oGroup != null)
        if (l_iSubUid == 0)
          l_oGroup.visible = (byte)(l_strNewStateCharacter == WEBDINGS_CHECKED ? 1 : 0);
        else
          l_oGroup.modul[l_iSubUid - 1].visible = (byte)(l_strNewStateCharacter == WEBDINGS_CHECKED ? 1 : 0);
      p_oE.Handled = true;
      m_oXmlManager.Save();
    }

    /// <summary>
    /// A click in the left part, below y 148, above rectToolbar0 and left of x 370, unpins the open
    /// group and closes the panel. A null sender uses the point (0, 50), which always returns
    /// early.
    /// </summary>
    private void MainWindowMouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      Point l_oPoint = new Point(0, 50);
      if (p_oSender != null)
        l_oPoint = p_oE.GetPosition(this);
      if (m_strLastClicked == string.Empty || l_oPoint.Y < 148)
        return;
      if (l_oPoint.Y >= rectToolbar0.Margin.Top || l_oPoint.X >= 370)
        return;
      string l_strLast = m_strLastClicked;
      m_strLastClicked = string.Empty;
      foreach (NavigatorElement element in GetElementsFromAppsOrTools()) {
        if (l_strLast == element.rectA1c.Uid) ImageMouseLeave(element.rectA1c, null);
      }

      AnimateWindow("0", true);
    }

    /// <summary>
    /// Clicking the flipped 3D view below the drag border rotates it back to 0 degrees and closes
    /// the panel; RotateCompleted then restores Master. A null event is treated as a click 2 pixels
    /// below the border.
    /// </summary>
    private void MasterRotater3DTransitionGrid_MouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      if (Master == null) return;
      Point position = default(Point);
      if (p_oE == null) {
        position.Y = DRAG_BORDER_HEIGHT + 2;
      }
      else {
        position = p_oE.GetPosition(this);
      }
      if (position.Y <= DRAG_BORDER_HEIGHT) return;
      progGrid.Children.Clear();
      if (m_oMasterRotater3DTransition != null) {
        m_oMasterRotater3DTransition.SetValue(Rotater3DTransition.AngleRotateToProperty, (double)0);
        m_oMasterRotater3DTransition.RotateCompleted += MasterRotater3DTransition_RotateCompleted;
        m_oMasterRotater3DTransition.Rotate();
        m_oMasterRotater3DTransition.BeginAnimation(MarginProperty, new ThicknessAnimation() { To = new Thickness(8, 0, 0, 0), Duration = msro_o500MilliSeconds });
      }
      m_strLastClicked = string.Empty;
      m_strLastButtonClicked = string.Empty;
      AnimateWindow("0", true);
    }

    /// <summary>
    /// After the back rotation, animations without From or To return Master's scales to their base
    /// values, and Master replaces the 3D grid. The handler unsubscribes itself in both branches,
    /// so each Rotate call triggers it once.
    /// </summary>
    private void MasterRotater3DTransition_RotateCompleted(object p_oSender, EventArgs p_oE) {
      if (Master.Visibility == Visibility.Hidden) {
        var storyboardX = new DoubleAnimation() { Duration = msro_o500MilliSeconds };
        var storyboardY = new DoubleAnimation() { Duration = msro_o500MilliSeconds };
        Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, storyboardX);
        Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, storyboardY);
        Master.Visibility = Visibility.Visible;
        m_oMasterRotater3DTransition.RotateCompleted -= MasterRotater3DTransition_RotateCompleted;
        m_oMasterRotater3DTransition.Visibility = Visibility.Hidden;
      }
      else {
        m_oMasterRotater3DTransition.RotateCompleted -= MasterRotater3DTransition_RotateCompleted;
      }
    }

    /// <summary>
    /// First step of the flip: Master is snapshotted into a brush at full scale and visible, then
    /// its scale and visibility are restored, and the brush becomes the front of the 3D grid aimed
    /// at 30 degrees. Master then shrinks to 0.7 by 0.835, and the Y animation's completion runs
    /// step 2.
    /// </summary>
    private void MasterTransform3D() {
      if (Master == null) return;
      m_oMasterRotater3DTransition = (Rotater3DTransition)Master.FindName("MasterRotater3DTransitionGrid");
      Transform trans = Master.RenderTransform.CloneCurrentValue();
      Visibility vis = Master.Visibility;
      Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleXProperty, 1.0);
      Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleYProperty, 1.0);
      Master.Visibility = Visibility.Visible;
      Brush brush = Helper.CreateBrushFromElement(Master);
      Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleXProperty, trans.GetValue(ScaleTransform.ScaleXProperty));
      Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleYProperty, trans.GetValue(ScaleTransform.ScaleYProperty));
      Master.Visibility = vis;
      DiffuseMaterial dm = new DiffuseMaterial(brush);
      if (m_oMasterRotater3DTransition != null) {
        m_oMasterRotater3DTransition.Margin = new Thickness(8, 0, 0, 0);
        m_oMasterRotater3DTransition.SetValue(Rotater3DTransition.FrontMaterialProperty, dm);
        m_oMasterRotater3DTransition.SetValue(Rotater3DTransition.AngleRotateToProperty, (double)30);
      }
      var storyboardX = new DoubleAnimation() { To = 0.7, Duration = msro_o500MilliSeconds };
      var storyboardY = new DoubleAnimation() { To = 0.835, Duration = msro_o500MilliSeconds };
      storyboardY.Completed += MasterTransform3D_Step2;
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, storyboardX);
      Master.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, storyboardY);
    }

    /// <summary>
    /// Step 2 hides Master, shows the 3D grid and starts its rotation and margin move.
    /// </summary>
    private void MasterTransform3D_Step2(object p_oSender, EventArgs p_oE) {
      Master.Visibility = Visibility.Hidden;
      m_oMasterRotater3DTransition.Visibility = Visibility.Visible;
      m_oMasterRotater3DTransition.Rotate();
      m_oMasterRotater3DTransition.BeginAnimation(MarginProperty, new ThicknessAnimation() { To = new Thickness(3, 15, 0, 0), Duration = msro_o500MilliSeconds });
    }

    /// <summary>
    /// Handles a drop on a favorite image or on the favorites toolbar in config mode. Files from
    /// outside become new favorites. Data in myApplicationFormat is either a program row, which is
    /// copied in, or a favorite image, which is moved.
    /// </summary>
    private void FavDrop(object p_oSender, DragEventArgs p_oE) {
      if (!m_bConfigurationMode)
        return;
      if (m_bInsertionDone) {
        m_bInsertionDone = false;
        return;
      }
      if (m_oXmlManager.GetSection(Sections.Favorites) == null)
        return;
      Image image = p_oSender as Image;
      if (image != null) { m_bInsertionDone = true; }
      // A favorite image sits in a button whose parent is the FavoritesEntry; anything else
      // resolves to null, meaning no target entry, and the new favorite is then appended at the
      // end.
      Func<Image, FavoritesEntry> fEntryResolver = p_oImage => p_oImage?.Parent is Button
                                                              ? ((Button)p_oImage.Parent).Parent as FavoritesEntry
                                                              : null;
      FavoritesEntry l_TargetFavEntry = fEntryResolver(image);
      // An image outside any favorite entry is not a valid target.
      if (image != null && l_TargetFavEntry == null)
        return;

      // external file (Shortcut, File, Folder)
      object l_DragDropData = p_oE.Data.GetData(System.Windows.DataFormats.FileDrop);
      if (l_DragDropData is string[] files) {
        string l_strFileName = files.FirstOrDefault();
        if (string.IsNullOrEmpty(l_strFileName))
          return;
        // Only the first dropped path is used, and only if it exists as a file or folder.
        if (File.Exists(l_strFileName) || Directory.Exists(l_strFileName))
          FavDropFromExternal(l_TargetFavEntry, l_strFileName);
        return;
      }

      // drag&drop from within navigator
      l_DragDropData = p_oE.Data.GetData("myApplicationFormat");
      if (l_DragDropData is NavigatorElement) {
        FavDropFromExisting(l_TargetFavEntry, l_DragDropData as NavigatorElement);
      }
      else if (l_DragDropData is Image) {
        FavoritesEntry l_oSourceFavEntry = fEntryResolver(l_DragDropData as Image);
        FavDropFromFavorite(l_TargetFavEntry, l_oSourceFavEntry);
      }
    }

    /// <summary>
    /// Inserts an empty favorite, then fills its module from the path: program, icon and
    /// description are the path, the name is the file name with extension, and parameters and
    /// version stay empty.
    /// </summary>
    private void FavDropFromExternal(FavoritesEntry p_oTargetEntry, string p_strFileName) {
      FavoritesEntry l_oEntry = InsertFavEntry(p_oTargetEntry);
      if (l_oEntry == null)
        return;
      int l_iIndex = toolBarFav.Items.IndexOf(l_oEntry);

      ISection l_oSection = m_oXmlManager.GetSection(Sections.Favorites);
      if (l_oSection == null)
        return;
      // The new entry's toolbar index is also its module index, since InsertFavEntry inserts at
      // the same position in both.
      IModul l_oModule = l_oSection.GetSubgroup(0).modul[l_iIndex];
      l_oSection.GetSubgroup(0).visible = 1;
      l_oModule.program = p_strFileName;
      l_oModule.param = string.Empty;
      l_oModule.icon = p_strFileName;
      l_oModule.name = Path.GetFileName(p_strFileName);
      l_oModule.description = p_strFileName;
      l_oModule.version = string.Empty;
      l_oModule.visible = 1;
      m_oXmlManager.Save();

      FileToImageIconConverter l_oConverter = new FileToImageIconConverter(p_strFileName);
      l_oEntry.image1.Source = l_oConverter.Icon;
      l_oEntry.image1.Source = Helper.AdjustBitmap(l_oEntry.image1.Source);
      l_oEntry.image1.ToolTip = CreateToolTip(l_oModule.name, null, p_strFileName);
      SetFavMargin(8, 0);
    }

    /// <summary>
    /// Copies the dragged program row's module fields into a new favorite. The row must still be in
    /// progGrid, and its Uid gives group and module index as in StartProgram.
    /// </summary>
    private void FavDropFromExisting(FavoritesEntry p_oTargetEntry, NavigatorElement p_oProgramEntry) {
      NavigatorElement l_oElement = progGrid.Children.OfType<NavigatorElement>().FirstOrDefault(p_oProgramEntry.Equals);
      if (l_oElement == null)
        return;
      FavoritesEntry l_oEntry = InsertFavEntry(p_oTargetEntry);
      if (l_oEntry == null)
        return;
      int l_iIndex = toolBarFav.Items.IndexOf(l_oEntry);
      int l_iUid = Convert.ToInt32(l_oElement.rectA1c.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
      IGroup<IModul> l_oGroup = GetGroupFromUid(l_iUid);
      int l_iSubUid = l_iUid % 100 - 1;
      ISection l_oSection = m_oXmlManager.GetSection(Sections.Favorites);
      if (l_oSection == null)
        return;
      IModul l_oNewModule = l_oSection.GetSubgroup(0).modul[l_iIndex];
      l_oSection.GetSubgroup(0).visible = 1;
      if (l_oGroup != null) {
        IModul l_oOldModule = l_oGroup.modul[l_iSubUid];
        l_oNewModule.program = l_oOldModule.program;
        l_oNewModule.param = l_oOldModule.param;
        l_oNewModule.icon = l_oOldModule.icon;
        l_oNewModule.name = l_oOldModule.name;
        l_oNewModule.description = l_oOldModule.description;
        l_oNewModule.version = l_oOldModule.version;
        l_oNewModule.visible = 1;
      }
      l_oEntry.image1.ToolTip = CreateToolTip(l_oNewModule.name, l_oNewModule.version, l_oNewModule.description);
      l_oEntry.image1.Source = l_oElement.imageIcon.Source;
      m_oXmlManager.Save();
    }

    /// <summary>
    /// Moves a favorite in the toolbar and its module in the XML array by the same remove and
    /// insert, keeping both in step. For example, source 1 and target 4: after index 1 is removed,
    /// inserting at 4 leaves the entry at index 4.
    /// </summary>
    private void FavDropFromFavorite(FavoritesEntry p_oTargetEntry, FavoritesEntry p_oSourceEntry) {
      if (p_oSourceEntry == null || p_oTargetEntry == null)
        return;

      int iSourceIndex = toolBarFav.Items.IndexOf(p_oSourceEntry);
      int iTargetIndex = toolBarFav.Items.IndexOf(p_oTargetEntry);
      if (iSourceIndex < 0 || iTargetIndex < 0 || iSourceIndex == iTargetIndex)
        return;

      toolBarFav.Items.Remove(p_oSourceEntry);
      toolBarFav.Items.Insert(iTargetIndex, p_oSourceEntry);

      SetFavMargin(8, 0);

      ISection l_oFavSection = m_oXmlManager.GetSection(Sections.Favorites);
      if (l_oFavSection == null)
        return;
      mephystonavigatorSectionGroupGroup l_oFavGroup = l_oFavSection.GetSubgroup(0);
      if (l_oFavGroup == null)
        return;
      l_oFavGroup.visible = 1;
      List<mephystonavigatorSectionGroupGroupModul> l_oModuleList = l_oFavGroup.modul.ToList<mephystonavigatorSectionGroupGroupModul>();
      mephystonavigatorSectionGroupGroupModul l_oSourceModule = l_oModuleList.ElementAtOrDefault(iSourceIndex);
      if (l_oSourceModule == null)
        return;
      l_oModuleList.Remove(l_oSourceModule);
      l_oModuleList.Insert(iTargetIndex, l_oSourceModule);
      l_oFavGroup.modul = l_oModuleList.ToArray();
      m_oXmlManager.Save();
    }

    /// <summary>
    /// The index is taken before the removal so it still points at the matching module.
    /// </summary>
    private void DeleteFavEntry(FavoritesEntry p_oFavEntry) {
      if (p_oFavEntry == null)
        return;
      int l_iIndex = toolBarFav.Items.IndexOf(p_oFavEntry);
      toolBarFav.Items.Remove(p_oFavEntry);
      ISection l_oFavSection = m_oXmlManager.GetSection(Sections.Favorites);
      if (l_oFavSection == null)
        return;
      mephystonavigatorSectionGroupGroup l_oFavGroup = l_oFavSection.GetSubgroup(0);
      if (l_oFavGroup == null)
        return;
      List<mephystonavigatorSectionGroupGroupModul> l_oModuleList = l_oFavGroup.modul.ToList();
      mephystonavigatorSectionGroupGroupModul l_oSourceModule = l_oModuleList.ElementAtOrDefault(l_iIndex);
      if (l_oSourceModule == null)
        return;
      l_oModuleList.Remove(l_oSourceModule);
      l_oFavGroup.modul = l_oModuleList.ToArray();
      m_oXmlManager.Save();
      SetFavMargin(8, 0);
    }

    /// <summary>
    /// Inserts an empty module and a new FavoritesEntry at the same index of the module array and
    /// the toolbar, before the target entry or at the end when there is none. The XML is saved with
    /// the empty module, and callers fill it and save again.
    /// </summary>
    private FavoritesEntry InsertFavEntry(FavoritesEntry p_oTargetEntry) {
      ISection l_oFavSection = m_oXmlManager.GetSection(Sections.Favorites);
      if (l_oFavSection == null)
        return null;
      mephystonavigatorSectionGroupGroup l_oFavGroup = l_oFavSection.GetSubgroup(0);
      if (l_oFavGroup == null)
        return null;

      int l_iTargetIndex;
      if (p_oTargetEntry == null)
        l_iTargetIndex = toolBarFav.Items.Count;
      else
        l_iTargetIndex = toolBarFav.Items.IndexOf(p_oTargetEntry);

      var l_oNewModule = new mephystonavigatorSectionGroupGroupModul();
      List<mephystonavigatorSectionGroupGroupModul> l_oModuleList =
          l_oFavGroup.modul != null ? l_oFavGroup.modul.ToList() : new List<mephystonavigatorSectionGroupGroupModul>();
      l_oModuleList.Insert(l_iTargetIndex, l_oNewModule);
      l_oFavGroup.modul = l_oModuleList.ToArray();
      m_oXmlManager.Save();

      var l_oEntry = new FavoritesEntry();
      l_oEntry.image1.MouseEnter += ImageMouseEnter;
      l_oEntry.image1.MouseLeave += ImageMouseLeave;
      l_oEntry.image1.MouseLeftButtonDown += ImageMouseLeftButtonDown;
      l_oEntry.image1.Drop += FavDrop;
      l_oEntry.image1.AllowDrop = true;
      toolBarFav.Items.Insert(l_iTargetIndex, l_oEntry);
      SetFavMargin(8, 0);
      return l_oEntry;
    }

    /// <summary>
    /// Drag of a program row in config mode, with the same favorites setup as DragFavorite.
    /// Afterwards every favorite may overflow again, those from index 6 on get zero left margin,
    /// and the overflow button shows.
    /// </summary>
    private void AppMouseMove(object p_oSender, MouseEventArgs p_oE) {
      if (p_oE.LeftButton != MouseButtonState.Pressed)
        return;
      if (!m_bConfigurationMode)
        return;
      Thickness l_oThickness = new Thickness(30, 0, 0, 0);
      for (int workIndex = 0; workIndex < toolBarFav.Items.Count; workIndex++)
        if (toolBarFav.Items[workIndex] is FavoritesEntry l_FavEntry) {
          l_FavEntry.image1.AllowDrop = true;
          ToolBar.SetOverflowMode(l_FavEntry, OverflowMode.Never);
          if (workIndex == MAX_NUMBER_OF_FAVORITES_MAIN)
            l_FavEntry.FavButton1.Margin = l_oThickness;
        }
      try {
        var l_DataObject = new DataObject("myApplicationFormat", p_oSender);
        DragDrop.DoDragDrop(this, l_DataObject, DragDropEffects.Move);
      }
      catch (COMException) {
      }
      l_oThickness.Left = 0;
      for (int workIndex = 0; workIndex < toolBarFav.Items.Count; workIndex++)
        if (toolBarFav.Items[workIndex] is FavoritesEntry l_FavEntry) {
          ToolBar.SetOverflowMode(l_FavEntry, OverflowMode.AsNeeded);
          if (workIndex >= MAX_NUMBER_OF_FAVORITES_MAIN) l_FavEntry.FavButton1.Margin = l_oThickness;
        }
      m_oOverflowGrid.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Reorders module rows in config mode. The row moves within progGrid, every row gets its
    /// margin and Uid from its new position, and the module array is shifted to match. For example,
    /// old 4 and new 1: entries 1 to 3 move to 2 to 4, and the module lands at 1.
    /// </summary>
    private void AppDrop(object p_oSender, DragEventArgs p_oE) {
      if (!m_bConfigurationMode)
        return;
      if (!(p_oSender is NavigatorElement l_oReceiver))
        return;
      var l_oDataObject = p_oE.Data.GetData("myApplicationFormat") as NavigatorElement;
      if (l_oDataObject == null)
        return;
      ImageSource l_oIcon = l_oDataObject.imageIcon.Source;
      Label l_oLabel = l_oDataObject.labelName;
      if ((l_oIcon == null) | (l_oLabel == null))
        return;
      int l_iOldIndex = progGrid.Children.IndexOf(l_oDataObject);
      int l_iNewIndex = progGrid.Children.IndexOf(l_oReceiver);
      if (l_iOldIndex < 0 || l_iNewIndex < 0 || l_iOldIndex == l_iNewIndex)
        return;
      progGrid.Children.Remove(l_oDataObject);
      progGrid.Children.Insert(l_iNewIndex, l_oDataObject);
      for (int l_iCurrent = 0; l_iCurrent < progGrid.Children.Count; l_iCurrent++)
        if (progGrid.Children[l_iCurrent] is NavigatorElement l_oProgramControl) {
          var l_oMargin = new Thickness(5, l_iCurrent * 52 + 15, 0, 0);
          l_oProgramControl.GridElement.Margin = l_oMargin;
          int l_iUid = Convert.ToInt32(l_oProgramControl.rectA1c.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
          // The new Uid keeps all upper pairs and sets the last pair to the position plus 1.
          l_oProgramControl.rectA1c.Uid = (l_iUid / 100 * 100 + l_iCurrent + 1).ToString();
        }
      // The moved row's Uid was just renumbered, but only its group pairs are used here; index
      // errors from a module array shorter than the row list are ignored.
      try {
        int l_iUid = Convert.ToInt32(l_oDataObject.rectA1c.Uid, MAX_NUMBER_OF_PROGRAM_OBJECTS);
        IGroup<IModul> l_oGroup = GetGroupFromUid(l_iUid);
        if (l_oGroup != null) {
          IModul l_oModule = l_oGroup.modul[l_iOldIndex];
          if (l_iNewIndex < l_iOldIndex) {
            for (int l_iCurrent = l_iOldIndex; l_iCurrent > l_iNewIndex; l_iCurrent--)
              l_oGroup.modul[l_iCurrent] = l_oGroup.modul[l_iCurrent - 1];
            l_oGroup.modul[l_iNewIndex] = l_oModule;
          }
          else {
            for (int l_iCurrent = l_iOldIndex; l_iCurrent < l_iNewIndex; l_iCurrent++)
              l_oGroup.modul[l_iCurrent] = l_oGroup.modul[l_iCurrent + 1];
            l_oGroup.modul[l_iNewIndex] = l_oModule;
          }
        }
        m_oXmlManager.Save();
      } catch (IndexOutOfRangeException) {
        // ignored
      }
    }

    /// <summary>
    /// Appends one group element for Applications or Toolbox; its index is the grid's child count,
    /// and its data is the subgroup at that index. Its Uid is section value * 100000000 + (index +
    /// 1) * 1000000; for example, index 4 in section value 1 gives 105000000. Hidden groups show
    /// only in config mode, and the row margin uses the shared visible counter.
    /// </summary>
    private void AddNewGroupElement(Sections p_oSection) {
      Grid l_oTargetGrid;
      switch (p_oSection) {
        case Sections.Applications: {
          l_oTargetGrid = applicationGrid;
          break;
        }
        case Sections.Toolbox: {
          l_oTargetGrid = toolsGrid;
          break;
        }
        default: {
          // Only the Applications and Toolbox sections have group grids.
          throw new InvalidEnumArgumentException();
        }
      }
      int l_iNumber = l_oTargetGrid.Children.Count;
      if (l_iNumber >= MAX_NUMBER_OF_OBJECTS)
        return;
      var l_oElement = new NavigatorElement();
      l_oElement.rectA1c.MouseRightButtonDown += ObjectMouseRightButtonDown;
      l_oElement.rectA1c.MouseLeftButtonDown += RectAMouseLeftButtonDown;
      l_oElement.rectA1c.MouseEnter += ImageMouseEnter;
      l_oElement.rectA1c.MouseLeave += ImageMouseLeave;
      var l_iUid = ((int)p_oSection) * 100000000 + ((l_iNumber + 1) * 1000000);
      l_oElement.rectA1c.Uid = l_iUid.ToString();
      l_oElement.labelName.Content = string.Empty;
      l_oElement.rectA1c.ToolTip = string.Empty;
      l_oElement.GridElement.Visibility = Visibility.Visible;
      ISection l_oSection = m_oXmlManager.GetSection(p_oSection);
      if (l_oSection != null) {
        mephystonavigatorSectionGroupGroup l_oGroup = l_oSection.GetSubgroup(l_iNumber);
        if (l_oGroup != null) {
          l_oElement.labelName.Content = l_oGroup.name;
          l_oElement.rectA1c.ToolTip = Helper.HtmlConvert(l_oGroup.description);
          if (l_oGroup.visible != 1) {
            l_oElement.labelVisibleState.Content = WEBDINGS_CROSS;
            l_oElement.labelVisibleState.Foreground = msro_oMimenixRed;
            if (m_bConfigurationMode) {
              m_iAppNumberOfVisibleObjects++;
              l_oElement.GridElement.Visibility = Visibility.Visible;
            }
            else {
              l_oElement.GridElement.Visibility = Visibility.Hidden;
            }
            l_oElement.VisibleState.IsChecked = false;
          }
          else {
            l_oElement.labelVisibleState.Content = WEBDINGS_CHECKED;
            l_oElement.labelVisibleState.Foreground = Brushes.Green;
            m_iAppNumberOfVisibleObjects++;
            l_oElement.VisibleState.IsChecked = true;
          }
          var l_oMargin = new Thickness(0, (m_iAppNumberOfVisibleObjects - 1) * 52, 0, 0);
          l_oElement.GridElement.Margin = l_oMargin;
          string l_strFileName = Helper.FindIcon(new[] { l_oGroup.GetImageOrIcon() });
          if (!string.IsNullOrEmpty(l_strFileName))
            l_oElement.imageIcon.Source = Helper.GetImageSource(l_strFileName);
        }
      }
      l_oTargetGrid.Children.Add(l_oElement);
    }

    /// <summary>
    /// Appends a favorite entry for the module; from the seventh entry on, its button gets no left
    /// margin.
    /// </summary>
    private void AddNewFavElement(IModul p_oModul) {
      if (toolBarFav.Items.Count >= MAX_NUMBER_OF_OBJECTS)
        return;
      var l_oEntry = new FavoritesEntry();
      l_oEntry.image1.MouseEnter += ImageMouseEnter;
      l_oEntry.image1.MouseLeave += ImageMouseLeave;
      l_oEntry.image1.MouseLeftButtonDown += ImageMouseLeftButtonDown;
      l_oEntry.image1.Drop += FavDrop;
      l_oEntry.image1.ToolTip = CreateToolTip(p_oModul.name, p_oModul.version, p_oModul.description);
      string l_strFileName = Helper.FindIcon(new[] { p_oModul.icon, p_oModul.program });
      if (!string.IsNullOrEmpty(l_strFileName))
        l_oEntry.image1.Source = Helper.GetImageSource(l_strFileName);
      if (toolBarFav.Items.Count >= MAX_NUMBER_OF_FAVORITES_MAIN) {
        var fEntryMargin = new Thickness(0, 0, 0, 0);
        l_oEntry.FavButton1.Margin = fEntryMargin;
      }
      toolBarFav.Items.Add(l_oEntry);
    }

    /// <summary>
    /// For each subgroup (at most 5, stopping at the first null) builds a ToolBar whose first
    /// button is the selected entry and whose other buttons, one per entry, sit in the overflow. A
    /// subgroup without entries gets one button for itself. Returns 95 pixels for each toolbar
    /// whose first button is visible, or for every toolbar in config mode.
    /// </summary>
    private int BuildProgramGroupToolbar(int p_iCallingUid, mephystonavigatorSectionGroupGroup p_oProgramGroup) {
      if (p_oProgramGroup == null || p_oProgramGroup.group == null)
        return 0;
      int l_iPanelWidth = 0;
      foreach (var item in p_oProgramGroup.group.Select((x, i) => new { Value = x, Index = i })) {
        if (item.Index >= MAX_NUMBER_OF_MULTIPLE_OBJECTS) return l_iPanelWidth;
        if (item.Value == null) return l_iPanelWidth;
        var l_oNewToolbar = new ToolBar();
        l_oNewToolbar.Loaded += ToolBarGroupLoaded;
        l_oNewToolbar.Background = msro_oTransparent;
        List<IGroup<IModul>> l_oModuleGroups = new List<IGroup<IModul>>();
        int l_iSelected = item.Value.selected;

        if (item.Value.group == null || !item.Value.group.Any()) {
          l_oModuleGroups.Add(item.Value);
        }
        else {
          // The selected index falls back to 0 when it is out of range, and to the first visible
          // entry, or 0, when the selected one is hidden.
          IGroup<IModul> l_oStartGroup = item.Value.group.ElementAtOrDefault(l_iSelected);
          if (l_oStartGroup == null) l_iSelected = 0;
          else if (l_oStartGroup.visible != 1) {
            l_iSelected = item.Value.group.ToList().FindIndex(g => g != null && g.visible == 1);
            if (l_iSelected == -1) l_iSelected = 0;
          }
          // The list is the selected entry followed by all entries, so list index i (for i > 0) is
          // entry i - 1.
          l_oModuleGroups.Add(item.Value.group[l_iSelected]);
          l_oModuleGroups.AddRange(item.Value.group);
        }
        bool l_bToolbarVisible = false;
        bool l_iIsFirstGroup = true;
        foreach (var subItem in l_oModuleGroups.Select((x, i) => new { Value = x, Index = i })) {
          var l_oButton = new ToolBarGroupButton();
          l_oButton.GroupButton.MouseRightButtonDown += ObjectMouseRightButtonDown;
          l_oButton.GroupButton.MouseEnter += GroupButton_MouseEnter;
          l_oButton.GroupButton.MouseLeave += GroupButton_MouseLeave;
          l_oButton.GroupButton.Click += GroupButtonClick;
          l_oButton.imageD1a.MouseEnter += ImageMouseEnter;
          l_oButton.imageD1a.MouseLeave += ImageMouseLeave;
          l_oButton.labelMulti.MouseRightButtonDown += ObjectMouseRightButtonDown;
          l_oButton.labelMulti.Visibility =
              m_bConfigurationMode ? Visibility.Visible : Visibility.Hidden;
          bool l_bVisible = false;
          if (subItem.Value != null) {
            l_oButton.imageD1a.ToolTip = Helper.HtmlConvert(subItem.Value.description);
            string l_strFileName = Helper.FindIcon(new[] { subItem.Value.GetImageOrIcon() });
            if (!string.IsNullOrEmpty(l_strFileName))
              l_oButton.imageD1a.Source =
                  Helper.GetImageSource(l_strFileName);
            l_bVisible = subItem.Value.visible == 1;
          }
          if (l_bVisible) {
            l_oButton.labelMulti.Content = WEBDINGS_CHECKED;
            l_oButton.labelMulti.Foreground = Brushes.Green;
            l_oButton.VisibleState.IsChecked = true;
          }
          else {
            l_oButton.labelMulti.Content = WEBDINGS_CROSS;
            l_oButton.labelMulti.Foreground = msro_oMimenixRed;
            l_oButton.Visibility = m_bConfigurationMode ? Visibility.Visible : Visibility.Hidden;
          }
          if (l_iIsFirstGroup) {
            l_bToolbarVisible = l_bVisible;
            if (m_bConfigurationMode || l_bVisible) l_iPanelWidth += 95;
            l_oNewToolbar.SetValue(ToolBarTray.IsLockedProperty, true);
          }
          else {
            l_oButton.SetValue(ToolBar.OverflowModeProperty, OverflowMode.Always);
          }
          int l_iCurrent = l_iIsFirstGroup ? l_iSelected : subItem.Index - 1;
          // For example, calling Uid 205000000, subgroup index 0 and entry index 2 give 205000000
          // + 10000 + 300 = 205010300.
          int l_iCurrentUid = p_iCallingUid + ((item.Index + 1) * 10000) + ((l_iCurrent + 1) * 100);
          l_oButton.GroupButton.Uid = l_iCurrentUid.ToString();
          // Hidden buttons are added only in config mode; a toolbar is added when its first button
          // is visible or config mode is on.
          if (m_bConfigurationMode | l_bVisible) l_oNewToolbar.Items.Add(l_oButton);
          l_iIsFirstGroup = false;
        }
        if (m_bConfigurationMode || l_bToolbarVisible) {
          toolBarGroupPanel.Children.Add(l_oNewToolbar);        
        }
      }
      return l_iPanelWidth;
    }

    /// <summary>
    /// Hides the overflow arrow of a subgroup toolbar that holds a single button.
    /// </summary>
    private static void ToolBarGroupLoaded(object p_oSender, RoutedEventArgs p_oE) {
      if (!(p_oSender is ToolBar l_oToolbar))
        return;
      if (!(l_oToolbar.Template.FindName("OverflowGrid", l_oToolbar) is FrameworkElement overflowGrid))
        return;
      // if the toolbar has only 1 element, collapse the OverflowGrid
      if (l_oToolbar.Items.Count == 1) {
        overflowGrid.Visibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// On the favorites toolbar, the overflow button shows only with more than six favorites, and
    /// the right filler rectangle is hidden in compact state 3.
    /// </summary>
    private void ToolBarLoaded(object p_oSender, RoutedEventArgs p_oE) {
      if (!(p_oSender is ToolBar l_oToolbar))
        return;
      m_oOverflowGrid = l_oToolbar.Template.FindName("OverflowGrid", l_oToolbar) as FrameworkElement;
      if (m_oOverflowGrid == null) return;
      if (toolBarFav.Items.Count < MAX_NUMBER_OF_FAVORITES_MAIN + 1) {
        m_oOverflowGrid.Visibility = Visibility.Collapsed;
        rectToolbar1.Margin = new Thickness(323, 127, 0, 0);
        rectToolbar1.Width = 45;
        rectToolbar2.Visibility = msro_oNavigatorSettings.windowState == 3 ? Visibility.Hidden : Visibility.Visible;
      } else {
        m_oOverflowGrid.Visibility = Visibility.Visible;
        rectToolbar1.Margin = new Thickness(336, 127, 0, 0);
        rectToolbar1.Width = 32;
        rectToolbar2.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// Fills progGrid with one row per non-null module, at most 99. A row's Uid is the calling Uid
    /// plus the number of rows so far plus 1. Rows whose target is neither a file, a folder nor a
    /// web link get a gray label. Hidden rows show only in config mode, the license check may hide
    /// registered-only modules, and only rows not hidden advance the row margin.
    /// </summary>
    private void AddNewProgElements(int p_iCallingUid, IGroup<IModul> p_oGroup) {
      m_iProgNumberOfVisibleObjects = 0;
      if (p_oGroup.modul == null)
        return;
      int l_iModuleCount = 0;
      foreach (IModul subModule in p_oGroup.modul) {
        if (l_iModuleCount >= MAX_NUMBER_OF_OBJECTS)
          return;
        if (subModule == null) continue;
        int l_iUid = p_iCallingUid + l_iModuleCount + 1;
        l_iModuleCount++;
        var l_oElement = new NavigatorElement();
        l_oElement.rectA1c.MouseRightButtonDown += ObjectMouseRightButtonDown;
        l_oElement.rectA1c.MouseLeftButtonDown += ImageMouseLeftButtonDown;
        l_oElement.rectA1c.MouseEnter += AppMouseEnter;
        l_oElement.rectA1c.MouseLeave += AppMouseLeave;
        l_oElement.Drop += AppDrop;
        l_oElement.MouseMove += AppMouseMove;
        l_oElement.rectA1c.Uid = l_iUid.ToString();
        l_oElement.GridElement.Visibility = Visibility.Visible;
        l_oElement.labelName.Content = subModule.name;
        string l_strExpandedProgram = Helper.ResolvePlaceholders(subModule.program);
        bool l_bFileExists = File.Exists(l_strExpandedProgram);
        bool l_bDirExists = Directory.Exists(l_strExpandedProgram);
        bool l_bIsWeblink = Helper.IsWebLink(l_strExpandedProgram);
        l_oElement.labelName.Foreground = l_bFileExists || l_bDirExists || l_bIsWeblink
            ? Brushes.Black
            : Brushes.Gray;
        l_oElement.VisibleState.Foreground = l_oElement.labelName.Foreground;
        l_oElement.rectA1c.ToolTip = CreateToolTip(subModule.name, subModule.version, subModule.description);
        if (subModule.visible != 1) {
          l_oElement.labelVisibleState.Content = WEBDINGS_CROSS;
          l_oElement.labelVisibleState.Foreground = msro_oMimenixRed;
          l_oElement.GridElement.Visibility = m_bConfigurationMode ? Visibility.Visible : Visibility.Hidden;
          l_oElement.VisibleState.IsChecked = false;
        }
        else {
          l_oElement.labelVisibleState.Content = WEBDINGS_CHECKED;
          l_oElement.labelVisibleState.Foreground = Brushes.Green;
          l_oElement.VisibleState.IsChecked = true;
        }
        if (subModule.showonlyregisteredSpecified && subModule.showonlyregistered == 1) {
          HideIfNotRegistered(l_oElement, l_strExpandedProgram, subModule.version, l_bFileExists);
        }
        if (l_oElement.GridElement.Visibility == Visibility.Visible)
          m_iProgNumberOfVisibleObjects++;
        var l_oMargin = new Thickness(5, (m_iProgNumberOfVisibleObjects - 1) * 52 + 15, 0, 0);
        l_oElement.GridElement.Margin = l_oMargin;
        string l_strFileName = Helper.FindIcon(new[] { subModule.icon, l_strExpandedProgram });
        if (!string.IsNullOrEmpty(l_strFileName))
          l_oElement.imageIcon.Source = Helper.GetImageSource(l_strFileName);
        l_oElement.labelVisibleState.Visibility =
            m_bConfigurationMode ? Visibility.Visible : Visibility.Hidden;
        l_oElement.AllowDrop = false;
        progGrid.Children.Add(l_oElement);
      }
    }

    /// <summary>
    /// Hides a registered-only module unless a registered license is found. An existing file is
    /// matched by its product name and version; otherwise the configured version must parse as a
    /// Version, and the file name without extension is used. No license model, a failed lookup or
    /// any exception hides the row.
    /// </summary>
    private void HideIfNotRegistered(NavigatorElement p_oElement, string p_strProgName, string p_strVersion, bool p_bFileExists) {
      if (m_oLicenseModel == null) {
        p_oElement.GridElement.Visibility = Visibility.Hidden;
        return;
      }
      try {
        ILicense l_oLicense;
        if (p_bFileExists) {
          FileVersionInfo l_oFileVersion = FileVersionInfo.GetVersionInfo(p_strProgName);
          string name = l_oFileVersion.ProductName;
          string version = l_oFileVersion.ProductVersion;
          l_oLicense = m_oLicenseModel.FindLicenseByName(ref name, ref version);
        }
        else {
          Version versionNumber;
          if (!Version.TryParse(p_strVersion, out versionNumber) || string.IsNullOrWhiteSpace(p_strProgName)) {
            p_oElement.GridElement.Visibility = Visibility.Hidden;
            return;
          }
          string name = Path.GetFileNameWithoutExtension(p_strProgName);
          string version = versionNumber.ToString();
          l_oLicense = m_oLicenseModel.FindLicenseByName(ref name, ref version);
        }
        if (l_oLicense == null || !l_oLicense.IsRegistered()) {
          p_oElement.GridElement.Visibility = Visibility.Hidden;
        }
      }
      catch {
        p_oElement.GridElement.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// Builds the tooltip: a name line, then the converted version label plus the version when both
    /// are set, then a blank line and the converted description. Empty parts are left out, so a
    /// module with only a description gets just that text.
    /// </summary>
    private string CreateToolTip(string p_strName, string p_strVersion, string p_strDescription) {
      string l_strReturnvalue = string.Empty;
      if (!string.IsNullOrWhiteSpace(p_strName))
        l_strReturnvalue += p_strName + "\n";
      if (!string.IsNullOrEmpty(m_oXmlManager.Settings.textVersion) && !string.IsNullOrWhiteSpace(p_strVersion))
        l_strReturnvalue += Helper.HtmlConvert(m_oXmlManager.Settings.textVersion) + p_strVersion + "\n";
      if (!string.IsNullOrWhiteSpace(p_strDescription)) {
        if (!string.IsNullOrWhiteSpace(l_strReturnvalue))
          l_strReturnvalue += "\n";
        l_strReturnvalue += Helper.HtmlConvert(p_strDescription);
      }
      return l_strReturnvalue;
    }

    /// <summary>
    /// Lays out one section. Rows not marked Hidden get top margins of 52 pixels each, offset 15
    /// for programs and 5 otherwise. The skip offset is clamped so the window stays filled, and the
    /// counters are updated before AnimateScrolling applies scroll and clip.
    /// </summary>
    private void ShowElements(Sections p_oSection) {
      int l_iNumberOfVisibleElements = 0; // the number of elements that we want to have visible (but not all of them neccessarily are visible, depending on what section we are in
      switch (p_oSection) {
        case Sections.Applications:
          // Applications and toolbox share five rows: the toolbox gets five minus the shown
          // applications plus one while applications is open. For example, 3 applications shown
          // leave 3 toolbox rows.
          l_iNumberOfVisibleElements = expanderApplications.IsExpanded ? MAX_NUMBER_OF_VISUAL_OBJECTS : 0;
          break;

        case Sections.Toolbox:
          l_iNumberOfVisibleElements = expanderApplications.IsExpanded ? MAX_NUMBER_OF_VISUAL_OBJECTS - m_iShownObjects[Sections.Applications] + 1 : MAX_NUMBER_OF_VISUAL_OBJECTS;
          break;

        case Sections.Programs:
          l_iNumberOfVisibleElements = MAX_NUMBER_OF_PROGRAM_OBJECTS;
          break;

        default:
          l_iNumberOfVisibleElements = MAX_NUMBER_OF_VISUAL_OBJECTS;
          break;
      }
      // For example, budget 5, 8 rows and skip 5: only 3 rows would remain, so skip becomes 8 - 5
      // = 3; with fewer rows than the budget it becomes 0.
      if (l_iNumberOfVisibleElements > m_iVisualObjects[p_oSection] - m_iSkipObjects[p_oSection]) {
        m_iSkipObjects[p_oSection] = m_iVisualObjects[p_oSection] - l_iNumberOfVisibleElements;
        if (m_iSkipObjects[p_oSection] < 0)
          m_iSkipObjects[p_oSection] = 0;
      }
      int l_iCounter1 = 0;
      int l_iCounter2 = 0;
      IEnumerable<NavigatorElement> l_oChildren;
      switch (p_oSection) {
        case Sections.Applications:
          l_oChildren = applicationGrid.Children.OfType<NavigatorElement>();
          break;
        case Sections.Toolbox:
          l_oChildren = toolsGrid.Children.OfType<NavigatorElement>();
          break;
        case Sections.Programs:
          l_oChildren = progGrid.Children.OfType<NavigatorElement>();
          break;
        default:
          l_oChildren = Enumerable.Empty<NavigatorElement>();
          break;
      }
      foreach (NavigatorElement navElem in l_oChildren) {
        // Rows beyond the budget keep their visibility; the clip set in AnimateScrolling keeps
        // them out of view.
        if (navElem.GridElement.Visibility != Visibility.Hidden) {
          if (l_iCounter1 >= m_iSkipObjects[p_oSection]) {
            if (l_iCounter2 < l_iNumberOfVisibleElements) {
              navElem.GridElement.Visibility = Visibility.Visible;
              l_iCounter2++;
            }
          }
          var l_oMargin = new Thickness(navElem.GridElement.Margin.Left, l_iCounter1 * 52 + (p_oSection == Sections.Programs ? 15 : 5), 0, 0);
          navElem.GridElement.Margin = l_oMargin;
          l_iCounter1++;
        }
      }
      m_iVisualObjects[p_oSection] = l_iCounter1;
      m_iShownObjects[p_oSection] = l_iCounter2;
      m_iMaxNumberObjects[p_oSection] = l_iNumberOfVisibleElements;
      switch (p_oSection) {
        case Sections.Applications:
          AnimateScrolling(p_oSection, applicationGrid, expanderApplications);
          break;
        case Sections.Toolbox:
          AnimateScrolling(p_oSection, toolsGrid, expanderTools);
          break;
        case Sections.Programs:
          AnimateScrolling(p_oSection, progGrid, null);
          break;
      }
    }

    /// <summary>
    /// Scrolls a section by setting the grid's top margin to -52 per skipped row and clipping the
    /// grid to the shown rows. Applications and toolbox also size their expander to shown rows * 52
    /// + 57. When the margin changes, the move animates for 0.4 s together with the clip rectangle
    /// and RefreshUpDownArrows runs at the end; otherwise it runs at once.
    /// </summary>
    private void AnimateScrolling(Sections p_oSection, Grid p_oGrid, Expander p_oExpander) {
      if (!((p_oSection == Sections.Programs) || (p_oExpander != null))) return;
      if (p_oExpander != null)
        p_oExpander.MaxHeight = m_iShownObjects[p_oSection] * 52 + 57;
      var l_oMargin = p_oGrid.Margin;
      // For example, skip 2 gives margin -104 and a clip starting at y 114.
      l_oMargin.Top = -m_iSkipObjects[p_oSection] * 52;
      RectangleGeometry l_oPreMask = new RectangleGeometry(), l_oPostMask = new RectangleGeometry();
      if (p_oSection == Sections.Programs || p_oExpander == null) {
        l_oPreMask.Rect = new Rect(0, -l_oMargin.Top + (52 - 42), m_iApplicationWindowWidth, m_iShownObjects[p_oSection] * 52 + (52 - 42));
      }
      else {
        l_oPreMask.Rect = new Rect(0, -l_oMargin.Top + (52 - 42), p_oExpander.Width, m_iShownObjects[p_oSection] * 52);
      }
      p_oGrid.Clip = l_oPreMask;
      if (p_oGrid.Margin.Top != l_oMargin.Top) {
        var l_oAnimation2 = new ThicknessAnimation {
          From = p_oGrid.Margin,
          To = l_oMargin,
          Duration = msro_oScrollDuration
        };
        p_oGrid.BeginAnimation(MarginProperty, l_oAnimation2);
        Rect l_oRectBefore, l_oRectAfter;
        if (p_oGrid.Margin.Top < l_oMargin.Top) {
          if (p_oSection == Sections.Programs || p_oExpander == null) {
            l_oRectBefore = new Rect(0, -l_oMargin.Top + 62, m_iApplicationWindowWidth, m_iShownObjects[p_oSection] * 52 + 3);
            l_oRectAfter = new Rect(0, -l_oMargin.Top + 17, m_iApplicationWindowWidth, m_iShownObjects[p_oSection] * 52 + 3);
          } else {
            l_oRectBefore = new Rect(0, -l_oMargin.Top + 52, p_oExpander.Width, p_oExpander.MaxHeight - l_oMargin.Top);
            l_oRectAfter = new Rect(0, -l_oMargin.Top + (52 - 42), p_oExpander.Width, m_iShownObjects[p_oSection] * 52);
          }
        }
        else {
          if (p_oSection == Sections.Programs || p_oExpander == null) {
            l_oRectBefore = new Rect(0, -l_oMargin.Top - 30, m_iApplicationWindowWidth, m_iShownObjects[p_oSection] * 52 + 3);
            l_oRectAfter = new Rect(0, -l_oMargin.Top + 17, m_iApplicationWindowWidth, m_iShownObjects[p_oSection] * 52 + 3);
          } else {
            l_oRectBefore = new Rect(0, -l_oMargin.Top - 52, p_oExpander.Width, m_iShownObjects[p_oSection] * 52 + 52);
            l_oRectAfter = new Rect(0, -l_oMargin.Top + (52 - 42), p_oExpander.Width, m_iShownObjects[p_oSection] * 52);
          }
        }
        var l_oAnimation = new RectAnimation {
          From = l_oRectBefore,
          To = l_oRectAfter,
          Duration = msro_oScrollDuration
        };
        l_oAnimation.Completed += RefreshUpDownArrows;
        l_oPostMask.BeginAnimation(RectangleGeometry.RectProperty, l_oAnimation);
        p_oGrid.Clip = l_oPostMask;
      }
      else {
        RefreshUpDownArrows(null, null);
      }
    }

    /// <summary>
    /// Down arrows show while more rows remain below than the budget, and up arrows while any row
    /// is skipped. For example, 8 rows, skip 3 and budget 5: 5 is not more than 5, so the down
    /// arrow hides.
    /// </summary>
    private void RefreshUpDownArrows(object p_oSender, EventArgs p_oE) {
      labelAppArrowDown.Margin = new Thickness(336, m_iShownObjects[Sections.Applications] * 52 - 3, 0, 0);
      labelAppArrowDown.Visibility = m_iVisualObjects[Sections.Applications] - m_iSkipObjects[Sections.Applications] > m_iMaxNumberObjects[Sections.Applications] ? Visibility.Visible : Visibility.Hidden;
      labelAppArrowUp.Visibility = m_iSkipObjects[Sections.Applications] > 0 ? Visibility.Visible : Visibility.Hidden;
      labelToolsArrowDown.Margin = new Thickness(336, m_iShownObjects[Sections.Toolbox] * 52 - 3, 0, 0);
      labelToolsArrowDown.Visibility = m_iVisualObjects[Sections.Toolbox] - m_iSkipObjects[Sections.Toolbox] > m_iMaxNumberObjects[Sections.Toolbox] ? Visibility.Visible : Visibility.Hidden;
      labelToolsArrowUp.Visibility = m_iSkipObjects[Sections.Toolbox] > 0 ? Visibility.Visible : Visibility.Hidden;
      labelProgArrowDown.Margin = new Thickness(341, m_iShownObjects[Sections.Programs] * 52 + 7, 0, 0);
      labelProgArrowDown.Visibility = m_iVisualObjects[Sections.Programs] - m_iSkipObjects[Sections.Programs] > m_iMaxNumberObjects[Sections.Programs] ? Visibility.Visible : Visibility.Hidden;
      labelProgArrowUp.Visibility = m_iSkipObjects[Sections.Programs] > 0 ? Visibility.Visible : Visibility.Hidden;
    }

    /// <summary>
    /// Decodes a Uid by two-digit pairs: the section value is Uid / 100000000, then come the
    /// 1-based group, subgroup and entry. For example, 105020300 gives section value 1, group 5,
    /// subgroup 2 and entry 3 and returns that entry, or the subgroup when the entry pair is 0 or
    /// out of range. Without a subgroup pair, only SingleSelection and ComposedSelection groups are
    /// returned; other types give null.
    /// </summary>
    private IGroup<IModul> GetGroupFromUid(int p_iUid) {
      int l_iSectionNumber = p_iUid / 100000000;
      int l_iGroupNumber = p_iUid / 1000000 % 100;
      int l_iSecondGroupNumber = p_iUid / 10000 % 100;
      int l_iThirdGroupNumber = p_iUid / 100 % 100;
      ISection l_oSection = m_oXmlManager.GetSection((Sections)l_iSectionNumber);
      if (l_oSection == null)
        return null;
      mephystonavigatorSectionGroupGroup l_oGroup = l_oSection.GetSubgroup(l_iGroupNumber - 1);
      if (l_oGroup == null)
        return null;
      if (l_iSecondGroupNumber == 0) {
        if (l_oGroup.type == "SingleSelection" || l_oGroup.type == "ComposedSelection") return l_oGroup;
      }
      else {
        mephystonavigatorSectionGroupGroupGroup l_oSecondGroup = l_oGroup.group[l_iSecondGroupNumber - 1];
        if (l_iThirdGroupNumber > 0 && l_oSecondGroup.group != null && l_oSecondGroup.group.Length > l_iThirdGroupNumber - 1)
          return l_oSecondGroup.group[l_iThirdGroupNumber - 1];
        return l_oSecondGroup;
      }
      return null;
    }

    /// <summary>
    /// Opens a fixed web address through the shell. One specific Win32 error code shows its
    /// message, other Win32 errors pass silently, and any other exception shows its message.
    /// </summary>
    private void LogoMouseLeftButtonDown(object p_oSender, MouseButtonEventArgs p_oE) {
      try {
        var l_oProcess = new Process();
        l_oProcess.StartInfo.FileName = "http://www.vendor.example";
        l_oProcess.Start();
      }
      catch (Win32Exception l_oException) {
        if (l_oException.ErrorCode == -2147467259)
          MessageBox.Show(l_oException.Message);
      }
      catch (Exception l_oException) {
        MessageBox.Show(l_oException.Message);
      }
    }

    /// <summary>
    /// Rebuilds the favorites toolbar from the first favorites subgroup; a missing section,
    /// subgroup or module array leaves it empty.
    /// </summary>
    public void LoadToolbarFav() {
      toolBarFav.Items.Clear();
      if (m_oXmlManager.GetSection(Sections.Favorites)?.GetSubgroup(0)?.modul != null)
        foreach (mephystonavigatorSectionGroupGroupModul favGroup in  m_oXmlManager.GetSection(Sections.Favorites).GetSubgroup(0).modul)
          AddNewFavElement(favGroup);
    }

    private void NextGroup(object p_oSender, MouseButtonEventArgs p_oE) {
      QuickSwitchStart(true);
    }

    private void PreviousGroup(object p_oSender, MouseButtonEventArgs p_oE) {
      QuickSwitchStart(false);
    }

    /// <summary>
    /// Moves the selection to the next or previous checked group across applications, then toolbox,
    /// outside config mode and at most once per 300 ms. The new group opens without the 3D flip,
    /// and the 3D front face is re-snapshotted from Master, so the flipped view shows the new
    /// content.
    /// </summary>
    private void QuickSwitchStart(bool p_bNext) {
      if (m_bConfigurationMode)
        return;
      if (!m_bQuickSwitchCompleted)
        return;
      ElementBeforOrAfterCurrent(out bool found, out bool found2);
      if (p_bNext && !found2 || !p_bNext && !found)
        return;
      m_bQuickSwitchCompleted = false;

      IEnumerable<NavigatorElement> SwichtToElements;
      if (p_bNext)
        SwichtToElements = GetElementsFromAppsOrTools();
      else
        SwichtToElements = GetElementsFromAppsOrTools().Reverse();

      bool lastElementFound = false;
      string l_strNewElemetUid = string.Empty;
      // Walks the groups in order and deselects them all; after the current group is passed, the
      // first checked element is selected. If none follows, lastElementFound stays true and the
      // pin is cleared.
      foreach (NavigatorElement e in SwichtToElements) {
        if (lastElementFound && e.VisibleState.IsChecked != false) {
          lastElementFound = false;
          l_strNewElemetUid = e.rectA1c.Uid;
          e.Select();
          lblGroupName.Content = e.labelName.Content;
          continue;
        }
        lastElementFound = lastElementFound || (e.rectA1c.Uid == m_strLastSelected);
        e.Deselect();
        e.rectA1c.Fill = Brushes.DarkGray;
      }

      if (lastElementFound || l_strNewElemetUid == string.Empty) {
        m_strLastClicked = string.Empty;
      }
      else {
        m_strLastSelected = l_strNewElemetUid;
        AnimateWindow(l_strNewElemetUid, false);
        m_strLastClicked = l_strNewElemetUid;
        m_strLastSelected = l_strNewElemetUid;
      }

      SetNextPreviousGroupButtons();
      Master.Visibility = Visibility.Visible;

      if (m_oMasterRotater3DTransition != null) {
        m_oMasterRotater3DTransition.Visibility = Visibility.Visible;
        Transform trans = Master.RenderTransform.CloneCurrentValue();
        Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleXProperty, 1.0);
        Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleYProperty, 1.0);
        Brush brush = Helper.CreateBrushFromElement(Master);
        Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleXProperty, trans.GetValue(ScaleTransform.ScaleXProperty));
        Master.RenderTransform.SetCurrentValue(ScaleTransform.ScaleYProperty, trans.GetValue(ScaleTransform.ScaleYProperty));
        DiffuseMaterial dm = new DiffuseMaterial(brush);
        m_oMasterRotater3DTransition.SetValue(Rotater3DTransition.FrontMaterialProperty, dm);
      }
      Master.Visibility = Visibility.Hidden;
      m_bDo3D = false;

      // Allows the next quick switch 300 ms later.
      DispatcherExtension.DelayInvoke(Dispatcher, 300, () => m_bQuickSwitchCompleted = true);
    }

    /// <summary>
    /// Next and previous buttons show only when a checked group exists after or before the current
    /// one, and never without a current group or in config mode.
    /// </summary>
    private void SetNextPreviousGroupButtons() {
      if (m_strLastSelected == string.Empty || m_bConfigurationMode) {
        buttonNext.Visibility = Visibility.Hidden;
        buttonPrevious.Visibility = Visibility.Hidden;
        return;
      }
      ElementBeforOrAfterCurrent(out bool found, out bool found2);
      buttonNext.Visibility = (found2) ? Visibility.Visible : Visibility.Hidden;
      buttonPrevious.Visibility = (found) ? Visibility.Visible : Visibility.Hidden;
    }

    /// <summary>
    /// "Before" means any checked element ahead of the current group, "after" any checked one
    /// behind it. If the current group is not checked itself, every checked element counts as
    /// before.
    /// </summary>
    private void ElementBeforOrAfterCurrent(out bool p_bFoundBefore, out bool p_bFoundAfter) {
      bool stayOnNextElement = false;
      p_bFoundBefore = false;
      p_bFoundAfter = false;

      foreach (NavigatorElement element in GetElementsFromAppsOrTools()) {
        bool elemtValid = element.VisibleState.IsChecked == true;
        if (element.rectA1c.Uid == m_strLastSelected && elemtValid) stayOnNextElement = true;
        else if (stayOnNextElement && elemtValid) p_bFoundAfter = true;
        else if (elemtValid) p_bFoundBefore = true;
      }
    }

    /// <summary>
    /// A positive wheel delta scrolls up one row, any other delta scrolls down, through the same
    /// guarded hover handlers.
    /// </summary>
    private void Applications_MouseWheel(object p_oSender, MouseWheelEventArgs p_oEventArguments) {
      if (p_oEventArguments.Delta > 0)
        LabelAppArrowUpMouseEnter(p_oSender, p_oEventArguments);
      else
        LabelAppArrowDownMouseEnter(p_oSender, p_oEventArguments);
    }

    private void Tools_MouseWheel(object p_oSender, MouseWheelEventArgs p_oEventArguments) {
      if (p_oEventArguments.Delta > 0)
        LabelToolsArrowUpMouseEnter(p_oSender, p_oEventArguments);
      else
        LabelToolsArrowDownMouseEnter(p_oSender, p_oEventArguments);
    }

    private void Programs_MouseWheel(object p_oSender, MouseWheelEventArgs p_oEventArguments) {
      if (p_oEventArguments.Delta > 0)
        LabelProgArrowUpMouseEnter(p_oSender, p_oEventArguments);
      else
        LabelProgArrowDownMouseEnter(p_oSender, p_oEventArguments);
    }

    /// <summary>
    /// Wheel up switches to the previous group, wheel down to the next one.
    /// </summary>
    private void QuickSwitch_MouseWheel(object p_oSender, MouseWheelEventArgs p_oEventArguments) {
      if (p_oEventArguments.Delta > 0)
        QuickSwitchStart(false);
      else
        QuickSwitchStart(true);
    }
  }
}
