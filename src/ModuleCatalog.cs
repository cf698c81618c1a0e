/*
 * Holds the fixed table of demo modules as ModuleInfo records in one static list,
 * ModuleCatalog.All. Each record pairs a numeric Id with a text Key, a title and description for
 * display, a category name, the data mode it needs, a .bas file name and a row count. The list is
 * built once when the type is initialized. Entries are grouped by Category in contiguous blocks,
 * and list order is not Id order. A caller looking up a module by number must therefore search by
 * Id rather than by index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LiteGridTurbo.DemoShell
{
    /// <summary>
    /// One catalog entry, as a plain class with public fields and no constructor. Object
    /// initializers set only the fields they list, and every other field keeps its default: null
    /// for strings and 0 for ints. An entry that left out RequiredMode would therefore read as 0,
    /// the embedded value in the legend, rather than -1 for any. An entry that left out MinRows
    /// would also read as 0. Every entry in All sets all eight fields explicitly, including the one
    /// whose VbaFile is null.
    /// </summary>
    public sealed class ModuleInfo
    {
        /// <summary>
        /// Unique across All but neither contiguous nor in list order. All[0] has Id 1 and All[1]
        /// has Id 53, so All[id] is not the entry with that Id, and lookups must compare this
        /// field.
        /// </summary>
        public int Id;
        /// <summary>
        /// A short identifier without spaces, distinct in every entry. In every entry but the last,
        /// VbaFile is exactly Key followed by .bas. For example, Key StandardTableView goes with
        /// VbaFile StandardTableView.bas, so a change to one of the two usually needs the same
        /// change to the other.
        /// </summary>
        public string Key;
        /// <summary>
        /// Human-readable heading. Values such as "Show / Hide Columns" or "Drag a Row to Reorder
        /// (Alt + Drag)" contain spaces and punctuation, so Key, not Title, is the
        /// identifier-shaped field.
        /// </summary>
        public string Title;
        /// <summary>
        /// Group name, repeated verbatim on every entry of its group. The entries of each group sit
        /// together, and the eleven groups run from "Your First Grid" through "Under the Hood" to
        /// "_internal", which only the Id 0 entry uses. Any grouping by exact string would put a
        /// misspelt category into a group of its own.
        /// </summary>
        public string Category;
        /// <summary>
        /// Only these four values occur. Most entries use 0, twelve use -1, Ids 15 and 43 use 1,
        /// and Ids 14 and 52 use 2.
        /// </summary>
        public int RequiredMode; // -1 = any, 0 = embedded, 1 = virtual, 2 = turbo
        /// <summary>
        /// Longer display text of one to three sentences. Some values contain escaped double
        /// quotes, as in the Type-to-Filter Row entry, so the stored string holds literal quote
        /// characters that any code embedding it elsewhere has to allow for.
        /// </summary>
        public string Description;
        /// <summary>
        /// A bare file name ending in .bas, with no directory part. It is null on the Id 0 entry,
        /// so code reading it must handle null before using it as a path or name.
        /// </summary>
        public string VbaFile;
        /// <summary>
        /// Row count per module, from 1 on DirectoryListModule up to 2,000,000 on
        /// InfiniteScrollVirtual, well inside int range. 40 is the most common value. Several match
        /// the counts their descriptions state, for example 500,000 for LargeDataTurbo, 5,000 for
        /// ViewStateRoundTrip and 60 for JsonHelperModule.
        /// </summary>
        public int MinRows;
    }

    /// <summary>
    /// Static holder with no instance state. Its only member, All, is filled by a field initializer
    /// that runs before All is first read.
    /// </summary>
    public static class ModuleCatalog
    {
        /// <summary>
        /// readonly fixes only the reference. The List and the ModuleInfo objects in it stay
        /// mutable, so an Add, a Remove or a field assignment through All is seen by every reader.
        /// The initializer holds 58 entries in 11 category blocks, sized 5, 6, 11, 7, 9, 4, 3, 3,
        /// 4, 5 and 1. The last entry is Id 0 in "_internal", with VbaFile null and MinRows 1000. A
        /// new entry needs an unused Id and Key and every field set, and belongs inside its
        /// category's block.
        /// </summary>
        public static readonly List<ModuleInfo> All = new List<ModuleInfo>
        {
            // ---- Your First Grid --------------------------------------------
            new ModuleInfo {Id=1,  Key="StandardTableView",        Title="Load 1,000 Rows From an Array",     Category="Your First Grid", RequiredMode=0,  Description="1,000 customer orders loaded from one 2-D array with a single LoadFromArray call: typed columns, currency and dates already readable, nothing configured by hand.", VbaFile="StandardTableView.bas", MinRows=40},
            new ModuleInfo {Id=53, Key="QuickBindRecordsetDemo",   Title="One Call From a Recordset",         Category="Your First Grid", RequiredMode=0,  Description="Three hundred orders arrive from a live ADO Recordset through a single QuickBindRecordset call. Change prices in the recordset and refresh, and your sort and scroll survive.", VbaFile="QuickBindRecordsetDemo.bas", MinRows=300},
            new ModuleInfo {Id=45, Key="SmartColumnsGeneration",   Title="Auto-Detect Columns From Data",     Category="Your First Grid", RequiredMode=0,  Description="The same orders loaded with the header text in row 0. AutoDetectColumns reads it, infers each column's type, and the inferred type is shown in every header.", VbaFile="SmartColumnsGeneration.bas", MinRows=200},
            new ModuleInfo {Id=2,  Key="ColumnTypes",              Title="Typed Columns: Dates, Money, Ticks, Stars", Category="Your First Grid", RequiredMode=0, Description="One column for each SetColumnType kind: text, whole number, decimal, date, yes/no, tick-box, progress bar, currency and star rating, on 60 product rows.", VbaFile="ColumnTypes.bas", MinRows=40},
            new ModuleInfo {Id=50, Key="ThemeGallery",             Title="Built-In Themes and Your Own Colours", Category="Your First Grid", RequiredMode=0, Description="Pick a theme from the dropdown: four built-in looks via the Theme property, plus three colour schemes built from ApplyThemeJson overrides. Same rows, repainted in place.", VbaFile="ThemeGallery.bas", MinRows=40},

            // ---- Sorting, Filtering and Finding -----------------------------
            new ModuleInfo {Id=8,  Key="Sorting",                  Title="Sort by Two Columns at Once",       Category="Sorting, Filtering and Finding", RequiredMode=0, Description="Opens already sorted two ways: Region A-Z, then Total largest first, applied with SortMulti. Click any header to re-sort; click again to flip the direction.", VbaFile="Sorting.bas", MinRows=40},
            new ModuleInfo {Id=5,  Key="ExcelStyleFilter",         Title="Tick-List Filter in the Header",    Category="Sorting, Filtering and Finding", RequiredMode=0, Description="Opens with Region = West already ticked, so only about 250 of 1,000 orders show. Click the funnel in any header for the tick-list that SetColumnValueListFilter drives.", VbaFile="ExcelStyleFilter.bas", MinRows=40},
            new ModuleInfo {Id=6,  Key="AutoFilterRow",            Title="Type-to-Filter Row",                Category="Sorting, Filtering and Finding", RequiredMode=0, Description="A text box sits under every header (ShowAutoFilterRow). Type \"oak\" in the Customer box and the rows narrow as you type, with no code written.", VbaFile="AutoFilterRow.bas", MinRows=40},
            new ModuleInfo {Id=7,  Key="FindBar",                  Title="Built-In Find Bar",                 Category="Sorting, Filtering and Finding", RequiredMode=0, Description="Press Open Find Bar, type part of a customer name, then Next / Prev to step through the highlighted matches. ShowFindBar opens the same bar from code.", VbaFile="FindBar.bas", MinRows=40},
            new ModuleInfo {Id=46, Key="IncrementalSearch",        Title="Type-Ahead Jump to a Row",          Category="Sorting, Filtering and Finding", RequiredMode=0, Description="Click a Customer cell and type \"M\": the row jumps to the first match. MatchEntry decides whether keystrokes accumulate into a prefix or only the last key counts.", VbaFile="IncrementalSearch.bas", MinRows=40},
            new ModuleInfo {Id=35, Key="SavedFilterPresets",       Title="Named Filters You Can Recall",      Category="Sorting, Filtering and Finding", RequiredMode=0, Description="Opens filtered to Status = Shipped and saved as preset \"Shipped Only\". Clear the filter with one button, recall it with the other (SaveFilterPreset / LoadFilterPreset).", VbaFile="SavedFilterPresets.bas", MinRows=40},

            // ---- Formatting and Presenting Data ------------------------------
            new ModuleInfo {Id=9,  Key="ConditionalFormat",        Title="Colour Cells by Rule",              Category="Formatting and Presenting Data", RequiredMode=-1, Description="Totals over 5,000 are green, under 300 red, and cancelled orders grey, from three AddFormatRule calls. Rules re-evaluate whenever a value changes.", VbaFile="ConditionalFormat.bas", MinRows=40},
            new ModuleInfo {Id=10, Key="DataBars",                 Title="Bars Inside Cells",                 Category="Formatting and Presenting Data", RequiredMode=-1, Description="Each Total cell draws a bar proportional to its value behind the number (SetColumnDataBar), so the biggest orders stand out without reading a figure.", VbaFile="DataBars.bas", MinRows=40},
            new ModuleInfo {Id=11, Key="ColorScaleHeatmap",        Title="Heat-Coloured Column",              Category="Formatting and Presenting Data", RequiredMode=-1, Description="The Total column shades from red through yellow to green by value (SetColumnHeatmap) across 1,000 orders, so hot spots stay visible while scrolling.", VbaFile="ColorScaleHeatmap.bas", MinRows=40},
            new ModuleInfo {Id=39, Key="IconSets",                 Title="Icons Beside Cell Values",          Category="Formatting and Presenting Data", RequiredMode=0,  Description="A Trend column shows a real up, flat or down icon next to its text, loaded from disk once and mapped by value with SetColumnIconMap.", VbaFile="IconSets.bas", MinRows=40},
            new ModuleInfo {Id=48, Key="Countries",                Title="Country Flags in Cells and Dropdowns", Category="Formatting and Presenting Data", RequiredMode=0, Description="50 countries, each flag drawn inside the same cell as the name. Double-click a Country cell: the dropdown lists every country with its flag (SetColumnDropdownIcons).", VbaFile="Countries.bas", MinRows=50},
            new ModuleInfo {Id=44, Key="Sparklines",               Title="Trend Line Inside Each Row",        Category="Formatting and Presenting Data", RequiredMode=0,  Description="Every customer row carries an 8-week sales line drawn inside the cell from a short CSV series (SetSparklineDataCSV). 60 rows, scroll to see them all.", VbaFile="Sparklines.bas", MinRows=40},
            new ModuleInfo {Id=4,  Key="ProgressColumns",          Title="Progress Bar Cells",                Category="Formatting and Presenting Data", RequiredMode=0,  Description="A Fulfilment column renders each order's 0-100 value as an in-cell progress bar via SetColumnType(col, 7), across 60 orders.", VbaFile="ProgressColumns.bas", MinRows=40},
            new ModuleInfo {Id=33, Key="TotalSummaries",           Title="Footer Totals Row",                 Category="Formatting and Presenting Data", RequiredMode=-1, Description="A footer row shows the Sum of Total as currency and the Count of orders (SetColumnAggregate + ShowAggregateRow). Filter the grid and the totals follow.", VbaFile="TotalSummaries.bas", MinRows=40},
            new ModuleInfo {Id=16, Key="CustomCellPainting",       Title="Paint a Cell From Your Own Code",   Category="Formatting and Presenting Data", RequiredMode=0,  Description="Every negative Balance cell is painted red by your own BeforeCellPaint handler in a registered-mode project. The grid draws everything else; you override only what you want.", VbaFile="CustomCellPainting.bas", MinRows=40},
            new ModuleInfo {Id=56, Key="ColumnColours",            Title="Colour a Whole Column",            Category="Formatting and Presenting Data", RequiredMode=0,  Description="Total gets its own tinted background and darker text; Region gets only a text colour and keeps its row's background. One ApplyColumnStylesJson document, or SetColumnBackColor/SetColumnForeColor per column - and a selected row still wins.", VbaFile="ColumnColours.bas", MinRows=120},
            new ModuleInfo {Id=57, Key="StatusBadges",             Title="Status Badges in a Column",        Category="Formatting and Presenting Data", RequiredMode=0,  Description="The Status column draws each value as a rounded badge: Delivered green, On Hold amber, Cancelled red, New and Shipped neutral. SetColumnRenderer(col, 6) plus one SetColumnPillMap call per value; the colours are the Status_* theme roles the progress bars already use.", VbaFile="StatusBadges.bas", MinRows=120},

            // ---- Editing and Validating --------------------------------------
            new ModuleInfo {Id=47, Key="CellEditors",              Title="Dropdown and Calendar Editors",     Category="Editing and Validating", RequiredMode=0, Description="Double-click a Status or Priority cell for a locked pick-list (SetColumnDropdownItems), or a Due Date cell for a calendar popup, across 60 tasks.", VbaFile="CellEditors.bas", MinRows=40},
            new ModuleInfo {Id=3,  Key="CheckboxColumn",           Title="Tick-Box Cells",                    Category="Editing and Validating", RequiredMode=0, Description="Click a Paid cell to tick or untick it. SetColumnType(col, 6) makes the column a tick-box; CheckboxToggle fires on each click.", VbaFile="CheckboxColumn.bas", MinRows=40},
            new ModuleInfo {Id=36, Key="DataValidation",           Title="Reject Bad Input on Enter",         Category="Editing and Validating", RequiredMode=0, Description="Three highlighted cells already break the rules. Edit one: a valid value is accepted, a bad one is rejected on Enter (AddValidationRule: required, range, list).", VbaFile="DataValidation.bas", MinRows=40},
            new ModuleInfo {Id=51, Key="ChangeTracking",           Title="Which Records Did the User Change?", Category="Editing and Validating", RequiredMode=0, Description="Three cells edited, one order deleted, one added, then the grid re-sorted. GetChangedRows still names every changed record by its order number, not by row position.", VbaFile="ChangeTracking.bas", MinRows=200},
            new ModuleInfo {Id=32, Key="UndoRedo",                 Title="Undo and Redo in One Step",         Category="Editing and Validating", RequiredMode=0, Description="Press the button: Qty, Discount and Status on the first row change as one step (BeginUndoGroup). Undo reverts all three together; Redo restores them.", VbaFile="UndoRedo.bas", MinRows=40},
            new ModuleInfo {Id=40, Key="DragDropRowReorder",       Title="Drag a Row to Reorder (Alt + Drag)", Category="Editing and Validating", RequiredMode=0, Description="45 delivery stops. Hold Alt and drag a row's number at the far left up or down to change the route (AllowRowReorder).", VbaFile="DragDropRowReorder.bas", MinRows=40},
            new ModuleInfo {Id=25, Key="BuiltInContextMenu",       Title="Right-Click Menu, Ready Made",      Category="Editing and Validating", RequiredMode=-1, Description="Right-click any cell for the grid's built-in menu: copy, paste, delete rows and more, with nothing written by you (ShowBuiltinContextMenu).", VbaFile="BuiltInContextMenu.bas", MinRows=40},

            // ---- Cells, Rows and Columns -------------------------------------
            new ModuleInfo {Id=21, Key="FixedDataColumns",         Title="Frozen Columns",                    Category="Cells, Rows and Columns", RequiredMode=-1, Description="Order # and Customer stay pinned (SetFrozenColumns 2) while twelve monthly columns scroll sideways. Drag the horizontal scrollbar to see it.", VbaFile="FixedDataColumns.bas", MinRows=40},
            new ModuleInfo {Id=22, Key="FixedRows",                Title="Frozen Rows",                       Category="Cells, Rows and Columns", RequiredMode=-1, Description="The first two orders stay pinned at the top (SetFrozenRows 2) while 500 more scroll beneath them, like a spreadsheet's frozen panes.", VbaFile="FixedRows.bas", MinRows=40},
            new ModuleInfo {Id=23, Key="BandedView",               Title="Grouped Column Headers",            Category="Cells, Rows and Columns", RequiredMode=0,  Description="Three titled header bands, Customer, Order Details and Fulfilment, span their columns above the ordinary headers (AddColumnGroup). Click a band to collapse it; the button brings every column back.", VbaFile="BandedView.bas", MinRows=40},
            new ModuleInfo {Id=20, Key="ColumnChooser",            Title="Show / Hide Columns",               Category="Cells, Rows and Columns", RequiredMode=-1, Description="Untick a column below and it disappears; tick it to bring it back (SetColumnVisible). Open the Column Picker for the grid's own built-in popup.", VbaFile="ColumnChooser.bas", MinRows=40},
            new ModuleInfo {Id=49, Key="ColumnReordering",         Title="Drag a Header to Move a Column",    Category="Cells, Rows and Columns", RequiredMode=0,  Description="Drag any header left or right and drop it: the whole column moves (AllowColumnReorder).", VbaFile="ColumnReordering.bas", MinRows=40},
            new ModuleInfo {Id=27, Key="UnboundColumns",           Title="Calculated Column (Qty x Price)",   Category="Cells, Rows and Columns", RequiredMode=0,  Description="Qty and Unit Price come from the array; Total is added afterwards with AddColumn and filled cell by cell with SetCellValue as Qty x Unit Price.", VbaFile="UnboundColumns.bas", MinRows=40},
            new ModuleInfo {Id=41, Key="PersistentRowState",       Title="Greyed-Out (Disabled) Rows",        Category="Cells, Rows and Columns", RequiredMode=0,  Description="Every cancelled order is greyed out with SetRowEnabled and stays that way through sorting, filtering and scrolling until ClearAllRowStates.", VbaFile="PersistentRowState.bas", MinRows=40},
            new ModuleInfo {Id=34, Key="RowDensityDemo",           Title="Compact, Normal or Comfortable Rows", Category="Cells, Rows and Columns", RequiredMode=-1, Description="Opens in Compact row height. Press the button to step through Compact, Normal and Comfortable (RowDensity) on the same 1,000 rows.", VbaFile="RowDensityDemo.bas", MinRows=40},
            new ModuleInfo {Id=55, Key="PerRowHeight",             Title="Taller Rows Where You Need Them",  Category="Cells, Rows and Columns", RequiredMode=0, Description="Every order on hold gets a taller row, so the exceptions stand out while you scroll. One SetRowHeight call per row, and the height follows the record through sorting.", VbaFile="PerRowHeight.bas", MinRows=120},

            // ---- Grouping and Trees ------------------------------------------
            new ModuleInfo {Id=13, Key="RowGrouping",              Title="Group Rows by Region",              Category="Grouping and Trees", RequiredMode=0,  Description="Orders grouped into North, South, East and West with GroupByColumn. Click a group header to collapse or expand it.", VbaFile="RowGrouping.bas", MinRows=40},
            new ModuleInfo {Id=28, Key="TreeListView",             Title="Tree Rows (Parent / Child)",        Category="Grouping and Trees", RequiredMode=0,  Description="Regions, offices and teams as a real expandable tree (SetTreeParent), 100 rows fully expanded on open. Click the arrows to collapse a branch.", VbaFile="TreeListView.bas", MinRows=40},
            new ModuleInfo {Id=54, Key="TreeExpanderStyles",       Title="Style the Expand Arrows",           Category="Grouping and Trees", RequiredMode=0,  Description="The same office tree with a chevron instead of a box. Cycle the expander style, size and colour, and watch every arrow in the tree repaint at once.", VbaFile="TreeExpanderStyles.bas", MinRows=100},
            new ModuleInfo {Id=29, Key="DirectoryListModule",      Title="A Real Folder as a Tree",           Category="Grouping and Trees", RequiredMode=0,  Description="A real folder shown as a tree with its own shell icons. LoadDirectoryTree reads one level and fetches a subfolder the first time you expand it; Browse to any folder.", VbaFile="DirectoryListModule.bas", MinRows=1},

            // ---- Selection and Clipboard -------------------------------------
            new ModuleInfo {Id=18, Key="MultipleRowSelection",     Title="Select Several Rows",               Category="Selection and Clipboard", RequiredMode=-1, Description="Opens with five orders already selected. Ctrl-click or Shift-click to change the set; GetSelectedRows returns the selected row indexes.", VbaFile="MultipleRowSelection.bas", MinRows=40},
            new ModuleInfo {Id=19, Key="MultipleCellSelection",    Title="Select a Block of Cells",           Category="Selection and Clipboard", RequiredMode=0,  Description="Opens with a block of cells selected (SelectBlock). Drag across cells to select your own rectangle; Ctrl+C copies just those cells.", VbaFile="MultipleCellSelection.bas", MinRows=40},
            new ModuleInfo {Id=24, Key="CopyPasteClipboard",       Title="Ctrl+C to Excel, Ctrl+V Back",      Category="Selection and Clipboard", RequiredMode=0,  Description="Three rows are selected. Ctrl+C copies them with a header line, ready for Excel; the second button copies data only (CopyWithHeaders). Ctrl+V pastes back.", VbaFile="CopyPasteClipboard.bas", MinRows=40},

            // ---- Export and Saved Layouts ------------------------------------
            new ModuleInfo {Id=31, Key="PrintExport",              Title="Export to CSV, JSON and Excel",     Category="Export and Saved Layouts", RequiredMode=0, Description="On open the grid is written to CSV, JSON and XLSX files in your temp folder (ExportToCSV and friends) and the first lines of the CSV are shown below.", VbaFile="PrintExport.bas", MinRows=40},
            new ModuleInfo {Id=26, Key="SaveRestoreLayout",        Title="Remember the User's Layout",        Category="Export and Saved Layouts", RequiredMode=0, Description="Opens sorted, with two frozen columns and custom widths. Save captures it (GetGridState), Scramble changes it, Restore puts it all back (SetGridState).", VbaFile="SaveRestoreLayout.bas", MinRows=40},
            new ModuleInfo {Id=52, Key="ViewStateRoundTrip",       Title="Restore a Turbo View and Its Selection", Category="Export and Saved Layouts", RequiredMode=2, Description="Five thousand orders in the Turbo engine, sorted and scrolled with five rows picked. Scramble it, reload, then GetViewState puts the view and the same five records back.", VbaFile="ViewStateRoundTrip.bas", MinRows=5000},

            // ---- Large and Live Data -----------------------------------------
            new ModuleInfo {Id=14, Key="LargeDataTurbo",           Title="500,000 Rows in the Turbo Engine",  Category="Large and Live Data", RequiredMode=2, Description="500,000 orders loaded into the Turbo column-store engine (DataMode = 2) with the same LoadFromArray call. Scroll, sort and filter as if it were 500.", VbaFile="LargeDataTurbo.bas", MinRows=500000},
            new ModuleInfo {Id=15, Key="InfiniteScrollVirtual",    Title="2 Million Rows On Demand (Virtual Mode)", Category="Large and Live Data", RequiredMode=1, Description="2,000,000 rows the grid never holds: it declares the count (SetVirtualRowCount) and asks for rows as you scroll; your code answers each NeedRows with SupplyRequestedRows.", VbaFile="InfiniteScrollVirtual.bas", MinRows=2000000},
            new ModuleInfo {Id=30, Key="StreamingLoad",            Title="Append Rows in Chunks (Streaming)", Category="Large and Live Data", RequiredMode=0, Description="20,000 orders appended in 2,000-row chunks between BeginStreaming and EndStreaming with one repaint at the end. Press the button to append 2,000 more, live.", VbaFile="StreamingLoad.bas", MinRows=20000},
            new ModuleInfo {Id=38, Key="RealTimeData",             Title="Live Ticking Values",               Category="Large and Live Data", RequiredMode=0, Description="Unit Price and Total on five random orders change every half second through SetCellValue, and the colour rules re-apply instantly, like a trading screen.", VbaFile="RealTimeData.bas", MinRows=40},

            // ---- Under the Hood ----------------------------------------------
            new ModuleInfo {Id=17, Key="ThreeEnginesOneControl",   Title="One Grid, Three Engines",           Category="Under the Hood", RequiredMode=-1, Description="Each press moves the same 5,000 orders to the next engine, Embedded, Turbo, Virtual, switching DataMode live and timing the paint (GetPaintMetrics).", VbaFile="ThreeEnginesOneControl.bas", MinRows=5000},
            new ModuleInfo {Id=43, Key="LiveDiagnostics",          Title="Watch the Fetch Engine Work",       Category="Under the Hood", RequiredMode=1,  Description="500,000 virtual rows. Scroll, then press Refresh: GetVirtualDiagnostics reports requests issued, rows supplied and cache hits, straight from the fetch engine.", VbaFile="LiveDiagnostics.bas", MinRows=500000},
            new ModuleInfo {Id=37, Key="JsonHelperModule",         Title="JSON Helper: Read JSON Without a Grid", Category="Under the Hood", RequiredMode=0,  Description="60 orders loaded straight from JSON text (LoadFromJson). Press the button and the separate LiteGridTurboHelper object reads and edits that same JSON, no grid needed.", VbaFile="JsonHelperModule.bas", MinRows=60},
            new ModuleInfo {Id=42, Key="HonestLimits",             Title="What Each Engine Refuses, By Design", Category="Under the Hood", RequiredMode=-1, Description="Press the button to make three calls each engine refuses on purpose, and read the exact error code returned. Documented boundaries, shown rather than hidden.", VbaFile="HonestLimits.bas", MinRows=40},
            new ModuleInfo {Id=58, Key="ThemeJsonAtomic",          Title="A Bad Theme Changes Nothing",      Category="Under the Hood", RequiredMode=0,  Description="ApplyThemeJson is all-or-nothing. A good palette applies, then a document with one misspelled role is refused by name and the grid keeps exactly the colours it had - proved on screen by reading GetCurrentThemeJson before and after.", VbaFile="ThemeJsonAtomic.bas", MinRows=120},

            new ModuleInfo {Id=0,  Key="Phase0Smoke",             Title="Phase 0 smoke test",                Category="_internal", RequiredMode=0,  Description="Internal Phase 0 proof module - not shown in the nav tree.", VbaFile=null, MinRows=1000},
        };
    }
}
