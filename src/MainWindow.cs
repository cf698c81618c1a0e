/*
 * Builds the demo suite's single window in code: a dark ribbon with per-module controls, a
 * category tree of modules, a grid pane that hosts one GridHost at a time, and a footer with the
 * description, module-specific option rows and a status line. Selecting a tree item calls
 * SwitchToModule, which disposes the previous host, creates one for the chosen module, reads its
 * status text through the native export, and shows or hides the extra controls that only some
 * module keys use. The action buttons, theme dropdown, column checkboxes and folder bar all work
 * the same way: call the current host, then re-read the native status text into the footer.
 * Command-line flags instead select one of three unattended modes, started from OnLoaded, which
 * create hosts directly, write a text report to the given path and shut the application down with
 * an exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LiteGridTurbo.DemoShell
{
    /// <summary>
    /// The window owns at most one GridHost at a time in _host; every path that replaces a live
    /// host first detaches it from _gridPane and disposes it, then installs the new one as
    /// _gridPane.Child.
    /// </summary>
    public sealed class MainWindow : Window
    {
        // Sections sidebar width, in WPF units (a layout constant, deliberately not font-relative).
        private const double NavPanelWidth = 250.0;

        // ---------- colors ----------
        private static readonly Brush RibbonBg = new SolidColorBrush(Color.FromRgb(0x24, 0x2E, 0x3D));
        private static readonly Brush RibbonAccent = new SolidColorBrush(Color.FromRgb(0x3D, 0x7A, 0xE0));
        private static readonly Brush NavBg = new SolidColorBrush(Color.FromRgb(0xF7, 0xF8, 0xFA));
        private static readonly Brush FooterBg = new SolidColorBrush(Color.FromRgb(0xF4, 0xF4, 0xF4));

        /// <summary>
        /// Applied in the constructor through the tree's SystemColors highlight keys, so a selected
        /// module row keeps this fill and white text whether or not the tree has keyboard focus.
        /// </summary>
        private static readonly Brush NavSelectionBg = new SolidColorBrush(Color.FromRgb(0x2E, 0x7D, 0x32));
        private static readonly Brush NavSelectionFg = Brushes.White;

        /// <summary>
        /// Fill and text colour of the clickable category header rows built in BuildNavTree.
        /// </summary>
        private static readonly Brush CategoryHeaderBg = new SolidColorBrush(Color.FromRgb(0xE9, 0xEB, 0xEF));
        private static readonly Brush CategoryHeaderFg = new SolidColorBrush(Color.FromRgb(0x50, 0x5A, 0x66));

        // Column captions of the ColumnChooser module, one visibility checkbox each.
        private static readonly string[] ColumnChooserColumnNames =
        {
            "Order #", "Customer", "Product", "Region", "Qty", "Unit Price", "Total", "Order Date", "Status"
        };

        // Live action buttons per module key: (action id, caption). Modules not listed show no action buttons.
        private static readonly Dictionary<string, (int ActionId, string Caption)[]> ModuleActions =
            new Dictionary<string, (int ActionId, string Caption)[]>
            {
                { "ThreeEnginesOneControl", new[] { (DemoIds.ACTION_CycleEngineLive, "Switch to the Next Engine") } },
                { "SaveRestoreLayout", new[] { (DemoIds.ACTION_SaveLayoutThenMutate, "Save Layout, Then Scramble It"), (DemoIds.ACTION_RestoreLayout, "Restore Saved Layout") } },
                { "RowDensityDemo", new[] { (DemoIds.ACTION_CycleRowDensity, "Next Row Height") } },
                { "JsonHelperModule", new[] { (DemoIds.ACTION_RunJsonHelperDemo, "Read and Edit This JSON With the Helper") } },
                { "HonestLimits", new[] { (DemoIds.ACTION_RunHonestLimitsDemo, "Try the Three Refused Calls") } },
                { "LiveDiagnostics", new[] { (DemoIds.ACTION_RefreshLiveDiagnostics, "Refresh Counters") } },
                { "IncrementalSearch", new[] { (DemoIds.ACTION_CycleMatchEntry, "Change Type-Ahead Mode") } },
                { "ColumnChooser", new[] { (DemoIds.ACTION_OpenColumnChooser, "Open the Column Picker") } },
                { "FindBar", new[] { (DemoIds.ACTION_OpenFindBarAction, "Open Find Bar") } },
                { "CopyPasteClipboard", new[] { (DemoIds.ACTION_CopySelectedWithHeaders, "Copy Rows + Header Line"), (DemoIds.ACTION_CopyDataOnly, "Copy Rows Only") } },
                { "UndoRedo", new[] { (DemoIds.ACTION_ApplyGroupedEdits, "Change 3 Cells as One Step"), (DemoIds.ACTION_UndoGrouped, "Undo"), (DemoIds.ACTION_RedoGrouped, "Redo") } },
                { "DragDropRowReorder", new[] { (DemoIds.ACTION_RefreshRowDragDiag, "Show Last Drag Result") } },
                { "DirectoryListModule", new[] { (DemoIds.ACTION_TreeCollapseAllAction, "Collapse All") } },
                { "SavedFilterPresets", new[] { (DemoIds.ACTION_ClearSavedFilter, "Clear the Filter (Show All)"), (DemoIds.ACTION_RecallShippedOnlyPreset, "Recall 'Shipped Only'") } },
                { "StreamingLoad", new[] { (DemoIds.ACTION_AppendStreamingChunk, "Append 2,000 More Rows") } },
                { "PrintExport", new[] { (DemoIds.ACTION_OpenExportFolder, "Open the Export Folder") } },
                { "ChangeTracking", new[] { (DemoIds.ACTION_ShowWhatChanged, "Show What Changed"), (DemoIds.ACTION_AcceptTrackedChanges, "Accept Changes"), (DemoIds.ACTION_RejectTrackedChanges, "Reject Changes") } },
                { "ViewStateRoundTrip", new[] { (DemoIds.ACTION_SaveViewAndSelection, "Save View + Selection"), (DemoIds.ACTION_ScrambleView, "Scramble"), (DemoIds.ACTION_ReloadThenRestore, "Reload, Then Restore") } },
                { "QuickBindRecordsetDemo", new[] { (DemoIds.ACTION_ChangePricesThenRefresh, "Change Prices, Then Refresh (keep my view)") } },
                { "TreeExpanderStyles", new[] { (DemoIds.ACTION_NextExpanderStyle, "Next Expander Style"), (DemoIds.ACTION_ToggleExpanderSize, "Bigger / Smaller Glyph"), (DemoIds.ACTION_ToggleExpanderAccent, "Accent Colour On/Off") } },
                { "PerRowHeight", new[] { (DemoIds.ACTION_ResetRowHeights, "Reset Row Heights") } },
                { "BandedView", new[] { (DemoIds.ACTION_ExpandAllBands, "Show All Bands Again") } }
            };

        // Entries of the ThemeGallery dropdown: (action id, caption).
        private static readonly (int ActionId, string Caption)[] ThemeGalleryChoices =
        {
            (DemoIds.ACTION_ThemeBuiltinLight, "Light (built-in)"),
            (DemoIds.ACTION_ThemeBuiltinDark, "Dark (built-in)"),
            (DemoIds.ACTION_ThemeBuiltinExcelClassic, "Excel-Classic (built-in)"),
            (DemoIds.ACTION_ThemeBuiltinHighContrast, "High-Contrast (built-in)"),
            (DemoIds.ACTION_ThemeCustomOcean, "Ocean (your own colours)"),
            (DemoIds.ACTION_ThemeCustomSunset, "Sunset (your own colours)"),
            (DemoIds.ACTION_ThemeCustomForest, "Forest (your own colours)")
        };

        /// <summary>
        /// Null whenever no module is loaded or the last GridHost constructor threw; the
        /// interactive handlers check it before calling into the host, while the diagnostic helpers
        /// used by the unattended modes expect it to be set.
        /// </summary>
        private GridHost _host;
        /// <summary>
        /// Set at the start of SwitchToModule even if its host then fails to load;
        /// UpdateDirectoryListActionGating reads it to ignore events while any other module is
        /// shown.
        /// </summary>
        private ModuleInfo _currentModule;
        /// <summary>
        /// Holds the most recent DemoEvent as formatted text; the self-test clears it and then
        /// requires it to be non-null, proving the native event reached managed code.
        /// </summary>
        private string _lastEvent;

        /// <summary>
        /// These four come from command-line pairs in the constructor; a non-null selftest,
        /// verifyallmodules or diagnosevirtual value is an output file path and selects an
        /// unattended mode in OnLoaded, while _openModuleKey names the module to open first in
        /// interactive mode.
        /// </summary>
        private readonly string _selfTestOut;
        private readonly string _verifyAllOut;
        private readonly string _openModuleKey;
        private readonly string _diagnoseVirtualOut;

        /// <summary>
        /// Holds the current GridHost as its Child; clearing Child before disposing takes the
        /// hosted grid out of the visual tree first.
        /// </summary>
        private readonly Border _gridPane = new Border { Background = Brushes.White };
        /// <summary>
        /// Filled once by BuildNavTree with one non-focusable category item per catalog category,
        /// each holding one item per module tagged with its ModuleInfo.
        /// </summary>
        private readonly TreeView _nav = new TreeView
        {
            BorderThickness = new Thickness(0),
            Background = Brushes.Transparent
        };
        private readonly TextBlock _titleText = new TextBlock
        {
            FontSize = 16,
            FontWeight = FontWeights.SemiBold,
            Foreground = Brushes.White,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(14, 0, 0, 0)
        };
        /// <summary>
        /// Shows "Category › Title" for the open module.
        /// </summary>
        private readonly TextBlock _breadcrumbText = new TextBlock
        {
            FontSize = 13,
            Foreground = new SolidColorBrush(Color.FromRgb(0x55, 0x55, 0x55)),
            Margin = new Thickness(12, 6, 12, 6),
            FontWeight = FontWeights.SemiBold
        };
        private readonly TextBlock _descriptionText = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Margin = new Thickness(12, 6, 12, 2)
        };
        /// <summary>
        /// Receives the native status text after each module load and action, often prefixed with
        /// the action's return code as "Result &lt;rc&gt;: ...".
        /// </summary>
        private readonly TextBlock _statusText = new TextBlock
        {
            Margin = new Thickness(12, 0, 12, 6),
            Foreground = Brushes.DimGray,
            FontSize = 11
        };
        /// <summary>
        /// Read-only viewer for the module's VBA snippet from LoadVbaSnippet; NoWrap with both
        /// scrollbars keeps code lines intact instead of reflowing them.
        /// </summary>
        private readonly TextBox _showCodeBox = new TextBox
        {
            IsReadOnly = true,
            AcceptsReturn = true,
            TextWrapping = TextWrapping.NoWrap,
            FontFamily = new FontFamily("Consolas"),
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            Background = Brushes.WhiteSmoke,
            BorderThickness = new Thickness(0),
            Padding = new Thickness(8)
        };
        /// <summary>
        /// Fixed 220-high strip docked under the grid; it starts collapsed and is shown or hidden
        /// only by the Show Code toggle.
        /// </summary>
        private readonly Border _showCodePane = new Border
        {
            Height = 220,
            BorderThickness = new Thickness(0, 1, 0, 0),
            BorderBrush = Brushes.LightGray
        };

        // Shown ONLY by the DirectoryListModule's own switch (collapsed for every other module): a folder
        // path box plus two ways to load it. Plain WPF controls in the footer area.
        private readonly TextBox _folderPathBox = new TextBox
        {
            Margin = new Thickness(12, 0, 6, 6),
            VerticalContentAlignment = VerticalAlignment.Center,
            Padding = new Thickness(4, 2, 4, 2)
        };
        private readonly Button _browseFolderButton = new Button
        {
            Content = "Browse...",
            Margin = new Thickness(0, 0, 6, 6),
            Padding = new Thickness(10, 3, 10, 3)
        };
        /// <summary>
        /// Its Click handler validates the path, then calls LoadDirectory in lazy or standard mode,
        /// both synchronously on the UI thread.
        /// </summary>
        private readonly Button _loadFolderButton = new Button
        {
            Content = "List This Folder",
            Margin = new Thickness(0, 0, 12, 6),
            Padding = new Thickness(10, 3, 10, 3)
        };
        // Recursive ("walk") listing: a big folder (or a drive root) walked end to end takes a while
        // with no cancel, so the checkbox stays an explicit choice.
        private readonly CheckBox _recurseCheckBox = new CheckBox
        {
            Content = "Include subfolders (recursive)",
            Margin = new Thickness(0, 0, 12, 6),
            VerticalContentAlignment = VerticalAlignment.Center
        };
        // Two mutually-exclusive load modes for the same folder path: "Standard" honors the
        // checkbox above; "Lazy tree" overrides it per-click (maxDepth=2 + expand-on-demand) and
        // greys the checkbox itself out, since its value no longer reaches the load call.
        private readonly RadioButton _modeStandardRadio = new RadioButton
        {
            Content = "Standard (use checkbox above)",
            GroupName = "DirListLoadMode",
            IsChecked = true,
            Margin = new Thickness(0, 0, 12, 6),
            VerticalContentAlignment = VerticalAlignment.Center
        };
        /// <summary>
        /// Sharing GroupName with the Standard radio makes the two exclusive; each radio's Checked
        /// handler in the constructor enables or disables the recurse checkbox to match.
        /// </summary>
        private readonly RadioButton _modeLazyRadio = new RadioButton
        {
            Content = "Lazy tree (expand on click)",
            GroupName = "DirListLoadMode",
            Margin = new Thickness(0, 0, 12, 6),
            VerticalContentAlignment = VerticalAlignment.Center
        };
        /// <summary>
        /// Holds Browse, List and the recurse box docked left, with the path box added last so it
        /// fills the rest of the row.
        /// </summary>
        private readonly DockPanel _folderPickerPanel = new DockPanel
        {
            Visibility = Visibility.Collapsed
        };
        /// <summary>
        /// Row above the picker that carries the two load-mode radios.
        /// </summary>
        private readonly WrapPanel _folderModePanel = new WrapPanel
        {
            Margin = new Thickness(12, 0, 12, 0)
        };
        // The DirectoryListModule folder bar, drawn as an accent-tinted panel.
        private readonly Border _dirListOptionsBar = new Border
        {
            Visibility = Visibility.Collapsed
        };
        // ---------- column-visibility toggles ----------
        // One CheckBox per column of the ColumnChooser module; the row is collapsed for every other module.
        private readonly WrapPanel _columnVisibilityPanel = new WrapPanel
        {
            Margin = new Thickness(12, 0, 12, 6),
            Visibility = Visibility.Collapsed
        };
        // ---------- per-module action buttons and theme dropdown ----------
        private readonly Button _actionButton1 = new Button
        {
            Margin = new Thickness(6, 0, 0, 0),
            Padding = new Thickness(10, 5, 10, 5),
            Visibility = Visibility.Collapsed
        };
        /// <summary>
        /// Buttons 1 to 3 map to entries 0 to 2 of the current module's ModuleActions array;
        /// ConfigureActionButton sets each caption and stores the action id in Tag on every module
        /// switch.
        /// </summary>
        private readonly Button _actionButton2 = new Button
        {
            Margin = new Thickness(6, 0, 0, 0),
            Padding = new Thickness(10, 5, 10, 5),
            Visibility = Visibility.Collapsed
        };
        private readonly Button _actionButton3 = new Button
        {
            Margin = new Thickness(6, 0, 0, 0),
            Padding = new Thickness(10, 5, 10, 5),
            Visibility = Visibility.Collapsed
        };
        /// <summary>
        /// Filled once from ThemeGalleryChoices with each action id in the item's Tag; visible only
        /// while ThemeGallery is open.
        /// </summary>
        private readonly ComboBox _themeSelector = new ComboBox
        {
            Width = 220,
            Margin = new Thickness(6, 0, 0, 0),
            VerticalContentAlignment = VerticalAlignment.Center,
            Visibility = Visibility.Collapsed
        };
        private readonly TextBlock _themeSelectorLabel = new TextBlock
        {
            Text = "Theme:",
            Foreground = Brushes.White,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(6, 0, 0, 0),
            Visibility = Visibility.Collapsed
        };

        /// <summary>
        /// Drives the RealTimeData module: SwitchToModule starts it only for that key with a live
        /// host and stops it at the start of every switch. At 500 ms it sends two tick actions per
        /// second.
        /// </summary>
        private readonly DispatcherTimer _realTimeTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(500)
        };

        /// <summary>
        /// Builds every control and the whole layout in code, wires handlers that act on whatever
        /// host is current, and leaves module loading and unattended runs to OnLoaded, which runs
        /// once the window has loaded.
        /// </summary>
        public MainWindow(string[] args)
        {
            Title = "LiteGrid Turbo Demo Suite";
            Width = 1200;
            Height = 800;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Overriding these four SystemColors keys in the tree's own resources recolours
            // TreeViewItem selection; the Inactive pair covers the state where keyboard focus has
            // left the tree.
            _nav.Resources[SystemColors.HighlightBrushKey] = NavSelectionBg;
            _nav.Resources[SystemColors.HighlightTextBrushKey] = NavSelectionFg;
            _nav.Resources[SystemColors.InactiveSelectionHighlightBrushKey] = NavSelectionBg;
            _nav.Resources[SystemColors.InactiveSelectionHighlightTextBrushKey] = NavSelectionFg;

            // Flags are read as flag-value pairs, so the loop stops one short of the end: a flag
            // given as the last argument has no value and is ignored, and with no arguments the
            // bound is -1 and the loop does not run. If a flag repeats, the later value wins.
            // Example: "--openmodule Sorting" sets _openModuleKey to "Sorting".
            for (var i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--selftest") _selfTestOut = args[i + 1];
                if (args[i] == "--verifyallmodules") _verifyAllOut = args[i + 1];
                if (args[i] == "--openmodule") _openModuleKey = args[i + 1];
                if (args[i] == "--diagnosevirtual") _diagnoseVirtualOut = args[i + 1];
            }

            // Fills _nav and attaches its selection handler; nothing is selected yet, so no module
            // opens until OnLoaded.
            BuildNavTree();

            var ribbonTitle = new TextBlock
            {
                Text = "LITEGRID TURBO",
                FontSize = 12,
                FontWeight = FontWeights.Bold,
                Foreground = RibbonAccent,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(14, 0, 0, 0)
            };
            // Left part of the ribbon: product label, a 1-wide vertical divider, then the current
            // module title.
            var left = new StackPanel { Orientation = Orientation.Horizontal };
            left.Children.Add(ribbonTitle);
            left.Children.Add(new Border
            {
                Width = 1,
                Background = new SolidColorBrush(Color.FromRgb(0x44, 0x4E, 0x5D)),
                Margin = new Thickness(12, 6, 12, 6)
            });
            left.Children.Add(_titleText);

            // Right-docked ribbon controls; it stays empty in self-test and verify-all runs but is
            // filled in diagnose-virtual and interactive runs.
            var actionRow = new WrapPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 12, 0) };
            if (_selfTestOut == null && _verifyAllOut == null)
            {
                // Show Code / action / theme controls only exist in the real interactive suite, never in
                // self-test or verify-all mode. The three module-action buttons are built once here and
                // shown/hidden per module by the switch; the theme combobox is filled once here.
                var showCodeButton = new System.Windows.Controls.Primitives.ToggleButton
                {
                    Content = "Show Code",
                    Margin = new Thickness(6, 0, 0, 0),
                    Padding = new Thickness(10, 5, 10, 5)
                };
                // The toggle only changes visibility; the snippet text itself is refreshed on
                // every module switch whether the pane is open or not.
                showCodeButton.Checked += (s, e) => _showCodePane.Visibility = Visibility.Visible;
                showCodeButton.Unchecked += (s, e) => _showCodePane.Visibility = Visibility.Collapsed;
                actionRow.Children.Add(showCodeButton);

                // Each button passes its fixed index; RunModuleAction maps the index back to the
                // button and reads the action id stored in its Tag.
                _actionButton1.Click += (s, e) => RunModuleAction(0);
                _actionButton2.Click += (s, e) => RunModuleAction(1);
                _actionButton3.Click += (s, e) => RunModuleAction(2);
                actionRow.Children.Add(_actionButton1);
                actionRow.Children.Add(_actionButton2);
                actionRow.Children.Add(_actionButton3);

                foreach (var choice in ThemeGalleryChoices)
                {
                    // The action id travels in Tag and is unboxed back to int in the
                    // SelectionChanged handler below.
                    _themeSelector.Items.Add(new ComboBoxItem { Content = choice.Caption, Tag = choice.ActionId });
                }
                // Fires on every selection change, including SwitchToModule setting index 0 on
                // entering ThemeGallery, which applies the first theme to the new host, and index
                // -1 on leaving, which yields no item and returns without calling the host.
                _themeSelector.SelectionChanged += (s, e) =>
                {
                    if (_host == null) return;
                    var item = _themeSelector.SelectedItem as ComboBoxItem;
                    if (item == null || item.Tag == null) return;
                    var rc = _host.ExecuteAction((int)item.Tag);
                    var sb = new StringBuilder(4096);
                    // The native call fills the StringBuilder up to its 4096 capacity; every
                    // status read in this window uses the same buffer pattern.
                    NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
                    _statusText.Text = sb.ToString();
                    // Zero is treated as success, so only other return codes are prefixed onto the
                    // status text.
                    if (rc != 0)
                    {
                        _statusText.Text = "Action returned " + rc + ": " + _statusText.Text;
                    }
                };
                actionRow.Children.Add(_themeSelectorLabel);
                actionRow.Children.Add(_themeSelector);
            }

            var topBar = new DockPanel { Background = RibbonBg, Height = 44 };
            // DockPanel lays children out in the order added, so the right-docked actionRow must
            // come before "left", which as the last child fills the remaining width.
            DockPanel.SetDock(actionRow, Dock.Right);
            topBar.Children.Add(actionRow);
            topBar.Children.Add(left);

            var breadcrumbBar = new Border
            {
                Background = Brushes.White,
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = new SolidColorBrush(Color.FromRgb(0xE0, 0xE0, 0xE0)),
                Child = _breadcrumbText
            };

            // Stacks the dark ribbon above the breadcrumb strip.
            var header = new StackPanel();
            header.Children.Add(topBar);
            header.Children.Add(breadcrumbBar);

            var navHeading = new TextBlock
            {
                Text = "WHAT DO YOU NEED?",
                FontSize = 11,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(Color.FromRgb(0x8A, 0x8A, 0x8A)),
                Margin = new Thickness(12, 10, 12, 6)
            };
            // The heading docks on top and the tree, added last, fills the rest of the sidebar.
            var navInner = new DockPanel();
            DockPanel.SetDock(navHeading, Dock.Top);
            navInner.Children.Add(navHeading);
            navInner.Children.Add(_nav);
            var navPanel = new Border
            {
                Width = NavPanelWidth,
                Background = NavBg,
                BorderThickness = new Thickness(0, 0, 1, 0),
                BorderBrush = new SolidColorBrush(Color.FromRgb(0xE0, 0xE0, 0xE0)),
                Child = navInner
            };

            var bodyPanel = new DockPanel();
            // Same ordering rule: the Show Code pane docks to the bottom first and the grid pane
            // fills what remains, so opening the code pane shrinks the grid rather than covering
            // it.
            DockPanel.SetDock(_showCodePane, Dock.Bottom);
            bodyPanel.Children.Add(_showCodePane);
            bodyPanel.Children.Add(_gridPane);

            // Collapsed at start to match the Show Code toggle's initial unchecked state.
            _showCodePane.Visibility = Visibility.Collapsed;
            _showCodePane.Child = _showCodeBox;

            // Buttons and checkbox dock left in add order; the path box is added last and, as the
            // fill child, stretches across the remaining width.
            DockPanel.SetDock(_browseFolderButton, Dock.Left);
            DockPanel.SetDock(_loadFolderButton, Dock.Left);
            DockPanel.SetDock(_recurseCheckBox, Dock.Left);
            _folderPickerPanel.Children.Add(_browseFolderButton);
            _folderPickerPanel.Children.Add(_loadFolderButton);
            _folderPickerPanel.Children.Add(_recurseCheckBox);
            _folderPickerPanel.Children.Add(_folderPathBox);
            _folderModePanel.Children.Add(_modeStandardRadio);
            _folderModePanel.Children.Add(_modeLazyRadio);
            // Standard mode re-enables the recurse checkbox and Lazy mode disables it, because the
            // lazy load ignores it; both, and the checkbox's own Checked and Unchecked events,
            // then refresh the tree-button visibility. The Standard radio's initial IsChecked is
            // set before this handler exists, so it does not fire at startup.
            _modeStandardRadio.Checked += (s, e) => { _recurseCheckBox.IsEnabled = true; UpdateDirectoryListActionGating(); };
            _modeLazyRadio.Checked += (s, e) => { _recurseCheckBox.IsEnabled = false; UpdateDirectoryListActionGating(); };
            _recurseCheckBox.Checked += (s, e) => UpdateDirectoryListActionGating();
            _recurseCheckBox.Unchecked += (s, e) => UpdateDirectoryListActionGating();
            // Uses the Windows Forms folder dialog; the current text seeds the start folder only
            // when it names an existing directory, and Cancel leaves the text unchanged. The using
            // block disposes the dialog after it closes.
            _browseFolderButton.Click += (s, e) =>
            {
                using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
                {
                    dlg.Description = "Choose a folder to list";
                    if (!string.IsNullOrEmpty(_folderPathBox.Text) && Directory.Exists(_folderPathBox.Text))
                    {
                        dlg.SelectedPath = _folderPathBox.Text;
                    }
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        _folderPathBox.Text = dlg.SelectedPath;
                    }
                }
            };
            // Validates before touching the host: without a host nothing happens, and an empty or
            // nonexistent path only updates the status line. Both load paths then read the native
            // status text, show it as "Result <rc>: <text>" (or just "Result <rc>" when the text
            // is empty) and re-run the tree-button gating.
            _loadFolderButton.Click += (s, e) =>
            {
                if (_host == null) return;
                string folder = _folderPathBox.Text;
                if (string.IsNullOrWhiteSpace(folder))
                {
                    _statusText.Text = "Type or Browse to a folder first.";
                    return;
                }
                if (!Directory.Exists(folder))
                {
                    _statusText.Text = "That folder does not exist: " + folder;
                    return;
                }
                // Lazy mode ignores the checkbox (disabled while this radio is selected) and loads
                // two levels deep, expanding further folders on demand.
                bool lazy = _modeLazyRadio.IsChecked == true;
                if (lazy)
                {
                    _statusText.Text = "Listing (lazy - expand a folder to load its contents)...";
                    // Same paint flush as in the standard path below, so the "Listing" note is
                    // drawn before LoadDirectory blocks the UI thread.
                    this.Dispatcher.Invoke(delegate { }, DispatcherPriority.Render);
                    // The integer argument is the depth of 2 described on the lazy radio; deeper
                    // folders are loaded when expanded in the grid.
                    int lazyRc = _host.LoadDirectory(folder, 2);
                    var lazySb = new StringBuilder(4096);
                    NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, lazySb, lazySb.Capacity);
                    _statusText.Text = "Result " + lazyRc + (lazySb.Length > 0 ? ": " + lazySb.ToString() : "");
                    UpdateDirectoryListActionGating();
                    return;
                }
                // Recursive listings want an explicit confirmation, because a big root can take a
                // while with no obvious sign of progress.
                bool recursive = _recurseCheckBox.IsChecked == true;
                // No is the default button, so pressing Enter declines; any answer other than Yes
                // returns before the host is touched.
                if (recursive && MessageBox.Show(
                    this,
                    "Recursive listing walks every subfolder of:\n\n" + folder + "\n\nOn a large folder (or a whole drive) this can take minutes, and the app will be unresponsive the whole time - it cannot be cancelled once started.\n\nContinue?",
                    "Recursive folder listing",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning,
                    MessageBoxResult.No) != MessageBoxResult.Yes)
                {
                    _statusText.Text = "Recursive listing cancelled - nothing changed.";
                    return;
                }
                _statusText.Text = recursive ? "Listing recursively - please wait, this may take a while..." : "Listing...";
                // Flush a paint before blocking, so the note text above is actually visible before
                // the host's load call runs.
                this.Dispatcher.Invoke(delegate { }, DispatcherPriority.Render);

                // This overload takes the checkbox value as a flag, choosing a flat or a recursive
                // listing.
                int rc = _host.LoadDirectory(folder, recursive);
                var sb = new StringBuilder(4096);
                NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
                _statusText.Text = "Result " + rc + (sb.Length > 0 ? ": " + sb.ToString() : "");
                // Re-evaluate which tree buttons fit the mode this load used.
                UpdateDirectoryListActionGating();
            };

            // ---------- column-visibility toggles ----------
            // A plain label + one CheckBox per column index, built once here and re-checked each
            // time the ColumnChooser module is opened.
            var columnVisibilityLabel = new TextBlock
            {
                Text = "Show columns:",
                Margin = new Thickness(0, 0, 8, 6),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.SemiBold
            };
            // The label is child 0 of the panel, so checkbox c sits at child c+1; the handlers use
            // the captured column index, never the child position.
            _columnVisibilityPanel.Children.Add(columnVisibilityLabel);
            for (int c = 0; c < ColumnChooserColumnNames.Length; c++)
            {
                // A for-loop variable is a single variable shared by all iterations, so each
                // lambda needs its own copy; capturing c itself would make every checkbox act on
                // index 9, the value c holds after the loop ends.
                int capturedIndex = c;
                var cb = new CheckBox
                {
                    Content = ColumnChooserColumnNames[c],
                    IsChecked = true,
                    Margin = new Thickness(0, 0, 12, 6),
                    VerticalContentAlignment = VerticalAlignment.Center
                };
                // Each toggle calls SetColumnVisible on whichever host is current at click time;
                // with no host the click only changes the checkbox.
                cb.Checked += (s, e) => { if (_host != null) _host.SetColumnVisible(capturedIndex, true); };
                cb.Unchecked += (s, e) => { if (_host != null) _host.SetColumnVisible(capturedIndex, false); };
                _columnVisibilityPanel.Children.Add(cb);
            }

            // Pale band fill and border line shared by the DirectoryListModule options bar and its
            // inner stack.
            var controlBand = new SolidColorBrush(Color.FromRgb(0xF2, 0xF7, 0xFD));
            var controlLineBrush = new SolidColorBrush(Color.FromRgb(0xD7, 0xE6, 0xF5));

            var folderPanelOuter = new StackPanel { Background = controlBand };
            folderPanelOuter.Children.Add(_folderModePanel);
            folderPanelOuter.Children.Add(_folderPickerPanel);

            _dirListOptionsBar.Background = controlBand;
            _dirListOptionsBar.BorderThickness = new Thickness(0, 1, 0, 1);
            _dirListOptionsBar.BorderBrush = controlLineBrush;
            _dirListOptionsBar.Padding = new Thickness(0, 6, 0, 0);
            _dirListOptionsBar.Child = folderPanelOuter;
            // Scoped to the bar, so controls inside it that draw with the system highlight brushes
            // use the ribbon accent instead.
            _dirListOptionsBar.Resources[SystemColors.HighlightBrushKey] = RibbonAccent;
            _dirListOptionsBar.Resources[SystemColors.HighlightTextBrushKey] = Brushes.White;

            // Browse and List get the accent fill, white semibold text and a hand cursor so they
            // stand out from the checkbox and radios beside them.
            foreach (var accentButton in new[] { _browseFolderButton, _loadFolderButton })
            {
                accentButton.Background = RibbonAccent;
                accentButton.Foreground = Brushes.White;
                accentButton.FontWeight = FontWeights.SemiBold;
                accentButton.BorderThickness = new Thickness(0);
                accentButton.Cursor = Cursors.Hand;
            }

            // Footer rows top to bottom: description, folder bar, column toggles, status line; the
            // two middle rows stay collapsed except for their own modules.
            var footerInner = new StackPanel();
            footerInner.Children.Add(_descriptionText);
            footerInner.Children.Add(_dirListOptionsBar);
            footerInner.Children.Add(_columnVisibilityPanel);
            footerInner.Children.Add(_statusText);

            var footer = new Border
            {
                Background = FooterBg,
                BorderThickness = new Thickness(0, 1, 0, 0),
                BorderBrush = new SolidColorBrush(Color.FromRgb(0xE0, 0xE0, 0xE0)),
                Child = footerInner
            };

            // Header, sidebar and footer dock first; bodyPanel is added last so it fills the
            // centre.
            var rootInner = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(navPanel, Dock.Left);
            DockPanel.SetDock(footer, Dock.Bottom);
            rootInner.Children.Add(header);
            rootInner.Children.Add(navPanel);
            rootInner.Children.Add(footer);
            rootInner.Children.Add(bodyPanel);
            Content = rootInner;

            _realTimeTimer.Tick += (s, e) =>
            {
                // The tick action advances the RealTimeData module one step. The timer only runs while
                // that module is open and its host was created.
                if (_host != null) _host.ExecuteAction(DemoIds.ACTION_TickRealTimeData);
            };

            _titleText.Text = "Demo Suite";
            // All module hosting starts in OnLoaded, after the window has loaded; the constructor
            // creates no GridHost.
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Groups ModuleCatalog.All by Category, skipping "_internal", into expanded, non-focusable
        /// header items with one child per module; GroupBy keeps categories in the order their
        /// first module appears in the catalog. Selecting a module child opens it through
        /// SwitchToModule.
        /// </summary>
        private void BuildNavTree()
        {
            // With horizontal scrolling disabled the tree is held to the sidebar width, so module
            // titles wrap at their MaxWidth instead of running sideways.
            ScrollViewer.SetHorizontalScrollBarVisibility(_nav, ScrollBarVisibility.Disabled);

            foreach (var group in ModuleCatalog.All
                .Where(m => m.Category != "_internal")
                .GroupBy(m => m.Category))
            {
                // The category header is a clickable panel, making the whole row -- not just its
                // text -- the collapse/expand hit target.
                var headerPanel = new Border
                {
                    Background = CategoryHeaderBg,
                    Padding = new Thickness(4, 3, 4, 3),
                    Child = new TextBlock
                    {
                        Text = group.Key.ToUpperInvariant(),
                        FontSize = 11,
                        FontWeight = FontWeights.Bold,
                        Foreground = CategoryHeaderFg
                    }
                };
                var catItem = new TreeViewItem
                {
                    Header = headerPanel,
                    IsExpanded = true,
                    Focusable = false
                };
                // Toggles expansion on a click anywhere in the header row; marking the event
                // handled keeps the TreeViewItem from also acting on that click.
                headerPanel.MouseLeftButtonDown += (s, e) =>
                {
                    catItem.IsExpanded = !catItem.IsExpanded;
                    e.Handled = true;
                };
                foreach (var m in group)
                {
                    // Tag holds the ModuleInfo that the selection handler reads back.
                    var item = new TreeViewItem
                    {
                        Header = new TextBlock { Text = m.Title, TextWrapping = TextWrapping.Wrap, MaxWidth = 188 },
                        Tag = m
                    };
                    catItem.Items.Add(item);
                }
                _nav.Items.Add(catItem);
            }

            // Category items carry no ModuleInfo Tag, so the pattern match filters them out and
            // only module items reach SwitchToModule. Clicking the item that is already selected
            // raises no change and does not reload the module.
            _nav.SelectedItemChanged += (s, e) =>
            {
                var item = _nav.SelectedItem as TreeViewItem;
                if (item != null && item.Tag is ModuleInfo m)
                {
                    SwitchToModule(m);
                }
            };
        }

        /// <summary>
        /// Picks one startup path, checked in this order: self-test, verify-all, virtual diagnosis,
        /// each of which ends by shutting down; otherwise it opens the --openmodule key or the
        /// first non-internal module. A key that matches no module opens nothing and leaves the
        /// "Demo Suite" title. Opening from here bypasses the tree, so no tree item is selected.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_selfTestOut != null)
            {
                RunSelfTestMode();
                return;
            }
            if (_verifyAllOut != null)
            {
                RunVerifyAllModulesMode();
                return;
            }
            if (_diagnoseVirtualOut != null)
            {
                RunDiagnoseVirtualMode();
                return;
            }
            var firstReal = _openModuleKey != null
                ? ModuleCatalog.All.FirstOrDefault(m => m.Key == _openModuleKey)
                : ModuleCatalog.All.FirstOrDefault(m => m.Category != "_internal");
            if (firstReal != null) SwitchToModule(firstReal);
        }

        /// <summary>
        /// Tears down the previous module, builds the new one and then sets every module-specific
        /// control. Each control block has both a show and a hide branch, so the buttons, folder
        /// bar, column row, theme dropdown and timer are all reset on every switch whatever module
        /// was open before.
        /// </summary>
        private void SwitchToModule(ModuleInfo m)
        {
            // Stopped first so a different module's new host never receives RealTimeData tick
            // actions; the end of this method restarts it only for RealTimeData.
            _realTimeTimer.Stop();
            _currentModule = m;
            DestroyHost();

            _titleText.Text = m.Title;
            _breadcrumbText.Text = m.Category + "  ›  " + m.Title;
            _descriptionText.Text = m.Description;
            // Loaded before the host is created, so the snippet appears even if the module fails
            // to load.
            _showCodeBox.Text = LoadVbaSnippet(m.VbaFile);

            // A throwing constructor leaves _host null and the grid pane empty; the rest of the
            // switch still runs, and the handlers that check for a null host then do nothing.
            try
            {
                _host = new GridHost(m.Id);
                // Subscribed here and removed again in DestroyHost before the host is disposed.
                _host.DemoEvent += OnGridDemoEvent;
                _gridPane.Child = _host;

                var sb = new StringBuilder(4096);
                NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
                _statusText.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                _host = null;
                _gridPane.Child = null;
                _statusText.Text = "FAILED TO LOAD THIS MODULE: " + ex.Message;
            }

            // Only the modules registered in ModuleActions show action buttons; any other module
            // leaves all three buttons hidden.
            (int ActionId, string Caption)[] moduleActions;
            // TryGetValue leaves moduleActions null for keys not in the table, which
            // ConfigureActionButton treats as having no entries.
            ModuleActions.TryGetValue(m.Key, out moduleActions);
            ConfigureActionButton(_actionButton1, moduleActions, 0);
            ConfigureActionButton(_actionButton2, moduleActions, 1);
            ConfigureActionButton(_actionButton3, moduleActions, 2);

            // DirectoryListModule is the one module that gets a folder-path box + "List This Folder"
            // button -- plain WPF scaffolding built once in the constructor, shown only here and
            // collapsed again by every other module's switch, so it never lingers after switching away.
            if (m.Key == "DirectoryListModule")
            {
                _dirListOptionsBar.Visibility = Visibility.Visible;
                _folderPickerPanel.Visibility = Visibility.Visible;
                _folderModePanel.Visibility = Visibility.Visible;
                // Starts at the Fonts subfolder of the Windows folder; the path, the checkbox and
                // the Standard radio are reset each time the module opens.
                _folderPathBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\Fonts";
                _recurseCheckBox.IsChecked = false;
                _modeStandardRadio.IsChecked = true;
                _recurseCheckBox.IsEnabled = true;
                // Called after the resets, so the Collapse All button starts hidden: Standard mode
                // with the checkbox cleared is not the recursive mode.
                UpdateDirectoryListActionGating();
            }
            else
            {
                _dirListOptionsBar.Visibility = Visibility.Collapsed;
                _folderPickerPanel.Visibility = Visibility.Collapsed;
                _folderModePanel.Visibility = Visibility.Collapsed;
            }

            // ColumnChooser is the one module that gets the column-visibility toggle row; collapsed for
            // every other module. Every checkbox starts CHECKED, since a freshly created module shows
            // every column.
            if (m.Key == "ColumnChooser")
            {
                _columnVisibilityPanel.Visibility = Visibility.Visible;
                // Setting IsChecked to true raises Checked only for boxes that were unchecked, so
                // the new host receives SetColumnVisible(index, true) just for those columns; the
                // label child fails the cast and is skipped.
                foreach (var child in _columnVisibilityPanel.Children)
                {
                    var cb = child as CheckBox;
                    if (cb != null) cb.IsChecked = true;
                }
            }
            else
            {
                _columnVisibilityPanel.Visibility = Visibility.Collapsed;
            }

            // ThemeGallery is the one module that gets the theme dropdown. Entering the module selects
            // the first entry so it always starts from a known state; leaving clears the selection.
            if (m.Key == "ThemeGallery")
            {
                _themeSelectorLabel.Visibility = Visibility.Visible;
                _themeSelector.Visibility = Visibility.Visible;
                // Index 0 differs from the -1 that every other module leaves behind, so
                // SelectionChanged fires here and applies the first theme to the fresh host.
                _themeSelector.SelectedIndex = 0;
            }
            else
            {
                _themeSelectorLabel.Visibility = Visibility.Collapsed;
                _themeSelector.Visibility = Visibility.Collapsed;
                _themeSelector.SelectedIndex = -1;
            }

            // The timer starts only with a live host; a failed load leaves it stopped.
            if (m.Key == "RealTimeData" && _host != null)
            {
                _realTimeTimer.Start();
            }
        }

        /// <summary>
        /// Shows the button with the entry's caption and action id when actions has an entry at
        /// index, else collapses it. Example: SaveRestoreLayout has two entries, so buttons 1 and 2
        /// show and button 3 is collapsed.
        /// </summary>
        private static void ConfigureActionButton(Button button, (int ActionId, string Caption)[] actions, int index)
        {
            if (actions != null && index < actions.Length)
            {
                button.Content = actions[index].Caption;
                button.Tag = actions[index].ActionId;
                button.Visibility = Visibility.Visible;
            }
            else
            {
                button.Visibility = Visibility.Collapsed;
            }
        }

        // The DirectoryListModule's tree buttons are shown only while Standard mode with the
        // recursive checkbox ticked is selected; in plain Standard mode and in lazy mode they are hidden.
        private void UpdateDirectoryListActionGating()
        {
            // Returns for every other module, which also covers radio and checkbox events raised
            // while the folder bar is hidden.
            if (_currentModule == null || _currentModule.Key != "DirectoryListModule") return;
            // The Lazy radio wins whatever the checkbox says; otherwise a ticked checkbox means
            // Recursive and a cleared one Standard.
            const int LoadModeStandard = 0, LoadModeRecursive = 1, LoadModeLazy = 2;
            int mode = (_modeLazyRadio.IsChecked == true)
                ? LoadModeLazy
                : ((_recurseCheckBox.IsChecked == true) ? LoadModeRecursive : LoadModeStandard);
            // Only Recursive shows the buttons. Example: Standard with the box ticked gives mode
            // 1, so Collapse All shows; choosing Lazy afterwards gives mode 2 and hides it.
            Visibility treeButtonsVisibility = (mode == LoadModeRecursive) ? Visibility.Visible : Visibility.Collapsed;
            (int ActionId, string Caption)[] currentActions;
            ModuleActions.TryGetValue(_currentModule.Key, out currentActions);
            // Only buttons backed by an action entry are touched, so a button
            // ConfigureActionButton collapsed is never made visible here; the DirectoryListModule
            // entry holds one action, so button 1 is the one that changes.
            if (currentActions != null && currentActions.Length > 0) _actionButton1.Visibility = treeButtonsVisibility;
            if (currentActions != null && currentActions.Length > 1) _actionButton2.Visibility = treeButtonsVisibility;
        }

        /// <summary>
        /// Unhooks the event, detaches the host from the pane, disposes it and clears the field, in
        /// that order; with no host it only clears the pane.
        /// </summary>
        private void DestroyHost()
        {
            if (_host != null)
            {
                _host.DemoEvent -= OnGridDemoEvent;
            }
            _gridPane.Child = null;
            _host?.Dispose();
            _host = null;
        }

        /// <summary>
        /// Only records the event text; interactive mode does not display it.
        /// </summary>
        private void OnGridDemoEvent(int id, int p1, int p2, string text)
        {
            _lastEvent = string.Format("event {0} ({1},{2}) \"{3}\"", id, p1, p2, text);
        }

        /// <summary>
        /// Reads the snippet from vba_snippets under Program.AssetsDir. A null name, a missing file
        /// and a read error each return explanatory text instead of throwing; the last two start
        /// with an apostrophe, the VBA comment marker, so they read as a comment line in the code
        /// pane.
        /// </summary>
        private static string LoadVbaSnippet(string fileName)
        {
            if (fileName == null) return "(no Show-Code snippet for this module yet)";
            try
            {
                string path = Path.Combine(Program.AssetsDir, "vba_snippets", fileName);
                return File.Exists(path)
                    ? File.ReadAllText(path)
                    : "' Show-Code snippet not yet written: " + fileName;
            }
            catch (Exception ex)
            {
                return "' (failed to load snippet: " + ex.Message + ")";
            }
        }

        /// <summary>
        /// Resolves the clicked button from its index (0 and 1 map to buttons 1 and 2, any other
        /// value to button 3), runs the action id from its Tag on the current host and shows
        /// "Result &lt;rc&gt;" plus any native status text.
        /// </summary>
        private void RunModuleAction(int buttonIndex)
        {
            if (_host == null) return;
            Button source = buttonIndex == 0 ? _actionButton1 : (buttonIndex == 1 ? _actionButton2 : _actionButton3);
            // A button's Tag stays null until ConfigureActionButton has given it an action.
            if (source.Tag == null) return;
            int action = (int)source.Tag;
            int rc = _host.ExecuteAction(action);
            var sb = new StringBuilder(4096);
            NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
            string extra = "Result " + rc + (sb.Length > 0 ? ": " + sb.ToString() : "");

            // Real-clipboard actions: append the observed clipboard contents to the status line, so a
            // user can see both what the engine reported it wrote and what is really in the clipboard.
            if (action == DemoIds.ACTION_CopySelectedWithHeaders || action == DemoIds.ACTION_CopyDataOnly)
            {
                try
                {
                    string clip = Clipboard.ContainsText() ? Clipboard.GetText() : "";
                    // Show whitespace as glyphs, not raw escape sequences -- a literal "\t" in a
                    // status line reads like a broken message rather than a tab character.
                    string clipVisible = clip.Replace("\r\n", " ¶ ").Replace("\t", " → ");
                    // Example: "A<tab>B" followed by CRLF shows as "A → B ¶ ". CRLF pairs are
                    // replaced before tabs, and a lone line feed is left as is; text longer than
                    // 160 characters is cut to 160 plus "...".
                    if (clipVisible.Length > 160) clipVisible = clipVisible.Substring(0, 160) + "...";
                    extra += "  |  Clipboard now holds: \"" + (clipVisible.Length > 0 ? clipVisible : "(empty)") + "\"";
                }
                catch (Exception ex)
                {
                    extra += "  |  (could not read clipboard: " + ex.Message + ")";
                }
            }

            _statusText.Text = extra;
        }

        // ---------- self-test harness (runs inside the real app) ----------
        // Trace file writes happen BEFORE and inside the work, so even a crashed process leaves a
        // breadcrumb showing how far it got (no try/catch can survive a native access violation).
        private static void Trace(string s)
        {
            // Appends a timestamped line to Program.TracePath and swallows every exception, so
            // tracing itself can never stop a self-test run.
            try { File.AppendAllText(Program.TracePath, DateTime.Now.ToString("HH:mm:ss.fff") + "  " + s + "\r\n"); } catch { }
        }

        /// <summary>
        /// Hosts the smoke module, runs RunSelfTest, writes the report to the --selftest path and
        /// exits. Exit codes: 0 all checks passed, 1 a check failed, 3 the host could not be
        /// created, 4 the test itself threw; in the last two cases the output file holds the
        /// exception text instead of a report.
        /// </summary>
        private void RunSelfTestMode()
        {
            // Entry checkpoint: proves whether the managed side even reached this method.
            Trace("OnLoaded start; selfTestOut=" + (_selfTestOut ?? "<null>"));
            // Baseline: the fixed smoke dataset (module id 0).
            try
            {
                _host = new GridHost(DemoIds.MODULE_Phase0Smoke);
                // This handler also copies the event text into the status line; OnGridDemoEvent is
                // not attached in this mode.
                _host.DemoEvent += (id, p1, p2, text) =>
                {
                    _lastEvent = string.Format("event {0} ({1},{2}) \"{3}\"", id, p1, p2, text);
                    _statusText.Text = _lastEvent;
                };
                _gridPane.Child = _host;
                Trace("CreateHost returned OK");
            }
            catch (Exception ex)
            {
                Trace("CreateHost THREW: " + ex);
                File.WriteAllText(_selfTestOut, "CreateHost threw:\r\n" + ex);
                Application.Current.Shutdown(3);
                return;
            }
            try
            {
                Trace("starting RunSelfTest");
                var report = RunSelfTest();
                Trace("RunSelfTest returned, failures=" + report.Failures);
                File.WriteAllText(_selfTestOut, report.Text, Encoding.UTF8);
                Trace("wrote selftest output to " + _selfTestOut);
                Application.Current.Shutdown(report.Failures == 0 ? 0 : 1);
            }
            catch (Exception ex)
            {
                Trace("RunSelfTest THREW: " + ex);
                File.WriteAllText(_selfTestOut, "RunSelfTest threw:\r\n" + ex);
                Application.Current.Shutdown(4);
            }
        }

        /// <summary>
        /// Runs a create check and six numbered steps against the current host, writing one PASS or
        /// FAIL line per check and counting failures. The summary header is inserted at the top
        /// only after all checks, so it carries the final count.
        /// </summary>
        private SelfTestReport RunSelfTest()
        {
            var lines = new List<string>();
            int failures = 0;
            // Appends one PASS or FAIL line per check and increments the failure count on FAIL.
            Func<string, bool, bool> assert = (name, ok) =>
            {
                lines.Add((ok ? "PASS " : "FAIL ") + name);
                if (!ok) failures++;
                return ok;
            };

            // A synchronous invoke at Background priority returns only after the dispatcher has
            // handled higher-priority queued work such as layout and rendering, so the host is
            // laid out before the checks begin.
            this.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { })); // flush layout

            // This check records a FAIL but does not return; step 1 calls _host directly, and any
            // exception there is reported by RunSelfTestMode with exit code 4.
            assert("create+load (host built, non-null handle)", _host != null && _host.GridHandle != IntPtr.Zero);

            // 1. Native test mode: the fixture assertions.
            int rc = _host.ExecuteAction(DemoIds.ACTION_AssertSmoke);
            assert("smoke assertions (native) rc=" + rc, rc == 0);

            // 2. Event sink reaches the host.
            _lastEvent = null;
            rc = _host.ExecuteAction(DemoIds.ACTION_FireTestEvent);
            assert("fire test event rc=" + rc, rc == 0);
            assert("event reached managed sink: " + (_lastEvent ?? "<none>"), _lastEvent != null);

            // 3. Data-change cycle.
            rc = _host.ExecuteAction(DemoIds.ACTION_CycleDataModes);
            assert("data-mode cycle (native) rc=" + rc, rc == 0);

            // 4. Resize observed at the HWND level: the client size must change when the window is resized.
            RECT before;
            NativeMethods.GetClientRect(_host.GridHandle, out before);
            // The window is shrunk from the constructor's 1200 x 800, so the grid's client rect
            // read after layout must differ from the one read before.
            Width = 1000;
            Height = 700;
            UpdateLayout();
            RECT after;
            NativeMethods.GetClientRect(_host.GridHandle, out after);
            // A client rect's left and top are zero, so Right and Bottom are its width and height;
            // the check passes if either changed.
            bool sizeChanged = after.Right != before.Right || after.Bottom != before.Bottom;
            assert(string.Format("resize survived: {0}x{1} -> {2}x{3}", before.Right, before.Bottom,
                after.Right, after.Bottom), sizeChanged);

            // 5. Destroy / recreate churn: dispose and recreate the host repeatedly; every cycle must
            //    end with a live handle.
            string churnResult = RecreateLoopForSelfTest(20);
            // Only the success message ends with "OK", so EndsWith tells it apart from "FAILED at
            // cycle N".
            assert("recreate x20: " + churnResult, churnResult.EndsWith("OK"));

            // 6. Final sanity: the grid still fixture-checks clean after all the recreation.
            rc = _host.ExecuteAction(DemoIds.ACTION_AssertSmoke);
            assert("smoke assertions after recreate rc=" + rc, rc == 0);

            // Inserted last so the count is final; the report text ends with CRLF after its last
            // line.
            lines.Insert(0, "LiteGrid Turbo demo Phase 0 self-test — " + failures + " failure(s)");
            return new SelfTestReport { Text = string.Join("\r\n", lines) + "\r\n", Failures = failures };
        }

        /// <summary>
        /// Disposes and recreates the host cycles times, forcing a layout pass after removal and
        /// again after insertion, and returns at the first cycle whose new host has a zero
        /// GridHandle, counting cycles from 1. Example: 20 cycles with no failure return "20
        /// destroy/create cycles OK" and leave the last host installed for step 6.
        /// </summary>
        private string RecreateLoopForSelfTest(int cycles)
        {
            for (int i = 0; i < cycles; i++)
            {
                _gridPane.Child = null;
                if (_host != null) _host.Dispose();
                this.UpdateLayout();
                // Module id 0 is the same baseline dataset used for the first host in
                // RunSelfTestMode; this harness never switches modules.
                _host = new GridHost(DemoIds.MODULE_Phase0Smoke);
                _gridPane.Child = _host;
                this.UpdateLayout();
                if (_host.GridHandle == IntPtr.Zero)
                {
                    return "FAILED at cycle " + (i + 1);
                }
            }
            return cycles + " destroy/create cycles OK";
        }

        // ---------- virtual-mode diagnostic ----------
        // Opens the InfiniteScrollVirtual module and reads a fixed cell (row 0, col 1) plus the status
        // text on a 300 ms cadence for 15 ticks, then writes the trace and exits.
        private void RunDiagnoseVirtualMode()
        {
            var lines = new List<string>();
            var mod = ModuleCatalog.All.First(m => m.Key == "InfiniteScrollVirtual");
            // This mode does not go through SwitchToModule, so none of the footer or ribbon
            // controls are configured for the module.
            _host = new GridHost(mod.Id);
            _gridPane.Child = _host;
            // The Tick closure shares tick and lines across calls; each tick reads the status and
            // cell (0,1) into one line.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
            int tick = 0;
            timer.Tick += (s, e) =>
            {
                tick++;
                var sb = new StringBuilder(4096);
                NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
                var cell = new StringBuilder(256);
                NativeMethods.TurboDemo_GetCellTextForDiagnostics(_host.NativeHandleForDiagnostics, 0, 1, cell, cell.Capacity);
                lines.Add($"tick {tick}: cell(0,1)=\"{cell}\"  status=\"{sb}\"");
                // Fifteen ticks at 300 ms put the write about 4.5 s after start; the process then
                // exits with code 0 whatever the lines contain.
                if (tick >= 15)
                {
                    timer.Stop();
                    File.WriteAllText(_diagnoseVirtualOut, string.Join("\r\n", lines) + "\r\n", Encoding.UTF8);
                    Application.Current.Shutdown(0);
                }
            };
            timer.Start();
        }

        // ---------- verify-all-modules automation invariant ----------

        private string ModuleStatus()
        {
            // Reads the current host's status text through the 4096-char buffer; the verify-all
            // checks compare prefixes and substrings of this text.
            var sb = new StringBuilder(4096);
            NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
            return sb.ToString();
        }

        // Runs IN ADDITION to a module's own MinRows check: where a module has a specific status text
        // or data value that is only right if the module really works, assert that value, so a blank
        // grid does not pass trivially.
        private static void Assert(List<string> lines, ref int failures, bool ok, string label, string detail)
        {
            // Writes "PASS label: detail" or "FAIL label: detail"; failures is passed by ref so
            // the caller's count rises.
            lines.Add(string.Format("{0} {1}: {2}", ok ? "PASS" : "FAIL", label, detail));
            if (!ok) failures++;
        }

        // Reads one data cell's text through the native diagnostics export.
        private string CellText(int row, int col)
        {
            // Row and column are data cell indexes; for example Sorting reads row 0, column 3.
            var sb = new StringBuilder(256);
            NativeMethods.TurboDemo_GetCellTextForDiagnostics(_host.NativeHandleForDiagnostics, row, col, sb, sb.Capacity);
            return sb.ToString();
        }

        // The live native dataset's row count.
        private int RowCount()
        {
            return NativeMethods.TurboDemo_GetRowCountForDiagnostics(_host.NativeHandleForDiagnostics);
        }

        /// <summary>
        /// Runs one action and logs "PASS|FAIL label rc=&lt;rc&gt; status=&lt;text&gt;", where only
        /// a zero return passes; the status text is logged but not checked, so checks that need a
        /// value call Assert afterwards.
        /// </summary>
        private void RunAndLogAction(List<string> lines, ref int failures, int actionId, string label)
        {
            int rc = _host.ExecuteAction(actionId);
            var sb = new StringBuilder(4096);
            NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
            bool ok = rc == 0;
            lines.Add(string.Format("{0} {1} rc={2} status={3}", ok ? "PASS" : "FAIL", label, rc, sb.ToString()));
            if (!ok) failures++;
        }

        /// <summary>
        /// Loads every catalog module, including "_internal" ones, into a fresh host, checks its
        /// row count against MinRows and, for specific keys, runs actions and asserts status or
        /// cell values. Each module's work sits in its own try, so a throw costs one failure and
        /// the loop moves on. The process exits 0 when no check failed, 1 otherwise, and 2 when the
        /// prerequisite is missing.
        /// </summary>
        private void RunVerifyAllModulesMode()
        {
            var lines = new List<string>();
            int failures = 0;

            // Prerequisite: the recordset-backed modules need ADODB.Recordset to be creatable on this
            // machine -- check it explicitly first.
            if (Type.GetTypeFromProgID("ADODB.Recordset") == null)
            {
                // GetTypeFromProgID returns null for an unregistered ProgID, so the run stops here
                // with exit code 2 and only the PREREQ line in the file.
                File.WriteAllText(_verifyAllOut,
                    "PREREQ FAIL: ADODB.Recordset is not registered on this machine\r\n",
                    Encoding.UTF8);
                Application.Current.Shutdown(2);
                return;
            }
            lines.Add("PASS PREREQ: ADODB.Recordset resolves");

            int failedModules = 0;
            foreach (var mod in ModuleCatalog.All)
            {
                // Snapshot compared after the module's checks so a module with any failing check
                // is counted once.
                int failuresBefore = failures;
                try
                {
                    // Same teardown order as the self-test recreate loop: detach, dispose, lay
                    // out, then create, attach and lay out again.
                    _gridPane.Child = null;
                    _host?.Dispose();
                    this.UpdateLayout();
                    _host = new GridHost(mod.Id);
                    _gridPane.Child = _host;
                    this.UpdateLayout();
                    // Lets pending layout and paint run before the row count is read.
                    this.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { })); // flush layout/paint

                    // Read once right after loading, before any action; modules that check their
                    // opening count reuse this value below.
                    int rows = NativeMethods.TurboDemo_GetRowCountForDiagnostics(_host.NativeHandleForDiagnostics);
                    bool handleOk = _host.GridHandle != IntPtr.Zero;
                    bool populated = handleOk && rows >= mod.MinRows;
                    // Example: MinRows 100 with a live handle and 40 rows gives BELOW-MIN; 0 rows
                    // or a zero handle gives FAIL. Both count as a failure; only PASS does not.
                    string status = populated ? "PASS" : (handleOk && rows > 0) ? "BELOW-MIN" : "FAIL";
                    lines.Add(string.Format("{0} id={1} key={2}: handle={3} rows={4} min={5}",
                        status, mod.Id, mod.Key, handleOk, rows, mod.MinRows));
                    if (!populated) failures++;

                    if (mod.Key == "ThreeEnginesOneControl")
                    {
                        // Three switches must show three different engine names.
                        var engines = new List<string>();
                        for (int cycle = 1; cycle <= 3; cycle++)
                        {
                            RunAndLogAction(lines, ref failures, DemoIds.ACTION_CycleEngineLive, "CycleEngineLive(" + cycle + ")");
                            string engineStatus = ModuleStatus();
                            int at = engineStatus.IndexOf("Now showing: ", StringComparison.Ordinal);
                            // 13 is the length of "Now showing: ", so the first word after it is
                            // taken, and a status without the marker records "?". Example: "Now
                            // showing: Alpha engine" yields "Alpha".
                            engines.Add(at >= 0 ? engineStatus.Substring(at + 13).Split(' ')[0] : "?");
                        }
                        // Passes only with three distinct names; "?" counts as a name, so two
                        // misses and one name give two distinct values and fail.
                        bool enginesOk = engines.Distinct().Count() == 3;
                        Assert(lines, ref failures, enginesOk,
                            "ThreeEnginesOneControl engines", string.Join(" -> ", engines));
                    }

                    if (mod.Key == "SaveRestoreLayout")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_SaveLayoutThenMutate, "SaveLayoutThenMutate");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_RestoreLayout, "RestoreLayout");
                    }

                    if (mod.Key == "RowDensityDemo")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_CycleRowDensity, "CycleRowDensity(1)");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_CycleRowDensity, "CycleRowDensity(2)");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_CycleRowDensity, "CycleRowDensity(3)");
                    }

                    if (mod.Key == "SavedFilterPresets")
                    {
                        // The load-time count is the preset's filtered count, which the later
                        // recall must reproduce exactly.
                        int filteredRows = rows;
                        Assert(lines, ref failures, filteredRows > 0 && filteredRows < 1000,
                            "SavedFilterPresets opens filtered", "rows=" + filteredRows + " (expected 0 < rows < 1000)");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ClearSavedFilter, "ClearSavedFilter");
                        // RowCount rereads the live count after each action, because the load-time
                        // rows value no longer applies.
                        int clearedRows = RowCount();
                        Assert(lines, ref failures, clearedRows == 1000,
                            "SavedFilterPresets after clear", "rows=" + clearedRows + " (expected 1000)");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_RecallShippedOnlyPreset, "RecallShippedOnly");
                        int recalledRows = RowCount();
                        Assert(lines, ref failures, recalledRows == filteredRows,
                            "SavedFilterPresets after recall", "rows=" + recalledRows + " (expected " + filteredRows + ")");
                    }

                    if (mod.Key == "StreamingLoad")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_AppendStreamingChunk, "AppendStreamingChunk");
                        int streamedRows = RowCount();
                        Assert(lines, ref failures, streamedRows == 22000,
                            "StreamingLoad after append", "rows=" + streamedRows + " (expected 22000)");
                    }

                    if (mod.Key == "Sorting")
                    {
                        string p0c3 = CellText(0, 3);
                        Assert(lines, ref failures, p0c3 == "East",
                            "Sorting opens sorted", "cell(0,3) [Region] = '" + p0c3 + "' (expected 'East')");
                    }

                    if (mod.Key == "ExcelStyleFilter")
                    {
                        // Uses the load-time row count, since no action runs for this module.
                        Assert(lines, ref failures, rows > 0 && rows < 1000,
                            "ExcelStyleFilter opens filtered", "rows=" + rows + " (expected 0 < rows < 1000)");
                    }

                    if (mod.Key == "MultipleRowSelection")
                    {
                        string selectionStatus = ModuleStatus();
                        Assert(lines, ref failures, selectionStatus.StartsWith("5 rows", StringComparison.Ordinal),
                            "MultipleRowSelection preselection", selectionStatus);
                    }

                    if (mod.Key == "LargeDataTurbo")
                    {
                        // Recorded as MEASURE, not asserted, so it never adds a failure.
                        lines.Add("MEASURE LargeDataTurbo: " + ModuleStatus());
                    }

                    if (mod.Key == "ChangeTracking")
                    {
                        string loadSummary = ModuleStatus();
                        Assert(lines, ref failures, loadSummary.StartsWith("3 cells changed, 1 inserted, 1 deleted", StringComparison.Ordinal),
                            "ChangeTracking load summary", loadSummary);
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ShowWhatChanged, "ShowWhatChanged");
                        string changeDetail = ModuleStatus();
                        // The detail view must keep the same counts prefix as the load summary;
                        // after rejecting, all three counts must read zero.
                        Assert(lines, ref failures, changeDetail.StartsWith("3 cells changed, 1 inserted, 1 deleted", StringComparison.Ordinal),
                            "ChangeTracking detail keeps the prefix", changeDetail);
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_RejectTrackedChanges, "RejectTrackedChanges");
                        string afterReject = ModuleStatus();
                        Assert(lines, ref failures, afterReject.StartsWith("0 cells changed, 0 inserted, 0 deleted", StringComparison.Ordinal),
                            "ChangeTracking after reject", afterReject);
                    }

                    if (mod.Key == "ViewStateRoundTrip")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_SaveViewAndSelection, "SaveViewAndSelection");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ScrambleView, "ScrambleView");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ReloadThenRestore, "ReloadThenRestore");
                        string viewStatus = ModuleStatus();
                        Assert(lines, ref failures, viewStatus.Contains("5/5"),
                            "ViewStateRoundTrip restored 5/5", viewStatus);
                    }

                    if (mod.Key == "QuickBindRecordsetDemo")
                    {
                        // The recordset-bound grid must show exactly 300 rows before the
                        // price-change action runs.
                        Assert(lines, ref failures, rows == 300,
                            "QuickBindRecordsetDemo recordset rows", "rows=" + rows + " (expected 300)");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ChangePricesThenRefresh, "ChangePricesThenRefresh");
                    }

                    if (mod.Key == "TreeExpanderStyles")
                    {
                        // The module opens at style 1; three clicks of Next Expander Style must read
                        // back 2, 0, 1 in the status text.
                        var styleSeq = new List<string>();
                        foreach (int act in new[] { DemoIds.ACTION_NextExpanderStyle, DemoIds.ACTION_NextExpanderStyle, DemoIds.ACTION_NextExpanderStyle })
                        {
                            RunAndLogAction(lines, ref failures, act, "NextExpanderStyle");
                            string s = ModuleStatus();
                            int eq = s.IndexOf("TreeExpanderStyle = ", StringComparison.Ordinal);
                            // 20 is the length of "TreeExpanderStyle = ", so the single character
                            // after it is the style digit; a status without the marker records
                            // "?".
                            styleSeq.Add(eq >= 0 ? s.Substring(eq + 20, 1) : "?");
                        }
                        bool expanderOk = string.Join(",", styleSeq) == "2,0,1";
                        Assert(lines, ref failures, expanderOk,
                            "TreeExpanderStyles propget round trip",
                            "opened at 1, then " + string.Join(" -> ", styleSeq));
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ToggleExpanderSize, "ToggleExpanderSize");
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ToggleExpanderAccent, "ToggleExpanderAccent");
                    }

                    if (mod.Key == "PerRowHeight")
                    {
                        string heightStatus = ModuleStatus();
                        Assert(lines, ref failures,
                            heightStatus.StartsWith("On Hold rows ", StringComparison.Ordinal) && heightStatus.Contains(" px vs "),
                            "PerRowHeight computed override", heightStatus);
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ResetRowHeights, "ResetRowHeights");
                        // ModuleStatus is read twice here, once for the check and once for the
                        // logged detail, both after the reset.
                        Assert(lines, ref failures, ModuleStatus().StartsWith("Row heights reset:", StringComparison.Ordinal),
                            "PerRowHeight after reset", ModuleStatus());
                    }

                    if (mod.Key == "BandedView")
                    {
                        // Expand every band back and check the status line reports all columns showing.
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_ExpandAllBands, "ExpandAllBands");
                        string bandsStatus = ModuleStatus();
                        Assert(lines, ref failures, bandsStatus.Contains("all nine columns are showing again"),
                            "BandedView bands restorable",
                            bandsStatus);
                    }

                    if (mod.Key == "JsonHelperModule")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_RunJsonHelperDemo, "RunJsonHelperDemo");
                    }

                    if (mod.Key == "RealTimeData")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_TickRealTimeData, "TickRealTimeData");
                    }

                    if (mod.Key == "DataValidation")
                    {
                        // The module seeds one deliberately empty Customer cell.
                        string p2c1 = CellText(2, 1);
                        // Any text at all in that cell fails the check.
                        Assert(lines, ref failures, p2c1.Length == 0,
                            "DataValidation bad cell seeded",
                            "cell(2,1) [Customer] = '" + p2c1 + "' (expected empty)");
                    }

                    if (mod.Key == "UnboundColumns")
                    {
                        // Diagnostic print of the computed Total cell, then the status line must explain
                        // the computation.
                        lines.Add("DIAG UnboundColumns cell(0,4) [Total] = '" + CellText(0, 4) + "'");
                        // The DIAG line above only reports the Total cell; this status check is
                        // what passes or fails.
                        string unboundStatus = ModuleStatus();
                        Assert(lines, ref failures,
                            unboundStatus.StartsWith("Total = Qty x Unit Price, computed here:", StringComparison.Ordinal),
                            "UnboundColumns computed-total status", unboundStatus);
                    }

                    if (mod.Key == "IconSets")
                    {
                        // Status must report "3/3" rows loaded.
                        StringBuilder iconStatus = new StringBuilder(256);
                        NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, iconStatus, iconStatus.Capacity);
                        // Read with a 256-char buffer; only the "3/3" prefix is checked.
                        bool ok = iconStatus.ToString().StartsWith("3/3");
                        lines.Add((ok ? "PASS" : "FAIL") + " IconSets load status: " + iconStatus);
                        if (!ok) failures++;
                    }

                    if (mod.Key == "Countries")
                    {
                        // All 50 rows must load and status must report "50/50".
                        bool rowsOk = RowCount() == 50;
                        StringBuilder flagStatus = new StringBuilder(256);
                        NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, flagStatus, flagStatus.Capacity);
                        bool flagOk = flagStatus.ToString().StartsWith("50/50");
                        // The row count and the "50/50" prefix must both hold; they produce one
                        // combined line and at most one failure.
                        bool ok = rowsOk && flagOk;
                        lines.Add((ok ? "PASS" : "FAIL") + " Countries: 50 rows, flag status: " + flagStatus);
                        if (!ok) failures++;
                    }

                    if (mod.Key == "HonestLimits")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_RunHonestLimitsDemo, "RunHonestLimitsDemo");
                    }

                    if (mod.Key == "IncrementalSearch")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_CycleMatchEntry, "CycleMatchEntry");
                    }

                    if (mod.Key == "FindBar")
                    {
                        RunAndLogAction(lines, ref failures, DemoIds.ACTION_OpenFindBarAction, "OpenFindBar");
                    }

                    if (mod.Key == "LiveDiagnostics")
                    {
                        // Refresh must succeed, suppliesAccepted must not be 0 and shapeViolationCount
                        // must be 0.
                        int refreshRc = _host.ExecuteAction(DemoIds.ACTION_RefreshLiveDiagnostics);
                        StringBuilder sb = new StringBuilder(4096);
                        NativeMethods.TurboDemo_GetStatusText(_host.NativeHandleForDiagnostics, sb, sb.Capacity);
                        string diagnostics = sb.ToString();
                        // The action runs directly rather than through RunAndLogAction, so the
                        // return code and both status substrings feed one combined verdict.
                        bool ok = refreshRc == 0
                            && !diagnostics.Contains("\"suppliesAccepted\":0")
                            && diagnostics.Contains("\"shapeViolationCount\":0");
                        lines.Add((ok ? "PASS" : "FAIL") + " RefreshLiveDiagnostics rc=" + refreshRc + " status=" + diagnostics);
                        if (!ok) failures++;
                    }
                }
                catch (Exception ex)
                {
                    // A throw anywhere in this module's checks adds one failure and skips its
                    // remaining checks; the next iteration disposes the host and continues.
                    failures++;
                    lines.Add(string.Format("FAIL id={0} key={1}: THREW {2}", mod.Id, mod.Key, ex.Message));
                }
                // failedModules counts modules, not checks. Example: two failing checks in one
                // module add 2 to failures but 1 to failedModules.
                if (failures > failuresBefore) failedModules++;
            }

            // This header counts modules: a module with one or more failing checks counts once.
            lines.Insert(0, string.Format("Verify-all-modules: {0}/{1} modules loaded without error",
                ModuleCatalog.All.Count - failedModules, ModuleCatalog.All.Count));
            // Example header: with 40 modules and 2 failing ones it reads "Verify-all-modules:
            // 38/40 modules loaded without error". The last module's host stays in place until
            // Shutdown.
            File.WriteAllText(_verifyAllOut, string.Join("\r\n", lines) + "\r\n", Encoding.UTF8);
            Application.Current.Shutdown(failures == 0 ? 0 : 1);
        }

        /// <summary>
        /// Result of RunSelfTest: the report text and the failure count that decides exit code 0 or
        /// 1.
        /// </summary>
        private sealed class SelfTestReport
        {
            public string Text;
            public int Failures;
        }
    }
}
