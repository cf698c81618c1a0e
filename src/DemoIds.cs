/*
 * Holds the integer ids that the shell exchanges with the native demo engine: module ids that pick
 * a demo, action ids run inside a demo, and event ids. Every member is a C# const, so each value
 * is copied into the calling code at build time, and callers must be rebuilt after any change
 * here. Module ids span 0 to 58 and are not declared in numeric order. Action ids run without gaps
 * from 1 to 45. The two event ids are negative.
 */
namespace LiteGridTurbo.DemoShell
{
    /// <summary>Stable module/action ids.</summary>
    public static class DemoIds
    {
        // Modules
        /// <summary>
        /// These values cross into the native engine through TurboDemo_LoadDemoModule, so each
        /// number is a contract with it. Renumbering or reusing one loads a different module
        /// without any compile error.
        /// </summary>
        public const int MODULE_StandardTableView = 1;             // #1
        /// <summary>
        /// The trailing #n note on each line restates that line's value. Nothing checks that the
        /// note and the value agree, so both must be edited together.
        /// </summary>
        public const int MODULE_ColumnTypes = 2;                    // #2
        public const int MODULE_CheckboxColumn = 3;                // #3
        public const int MODULE_ProgressColumns = 4;                // #4
        public const int MODULE_ExcelStyleFilter = 5;               // #5
        public const int MODULE_AutoFilterRow = 6;                  // #6
        public const int MODULE_FindBar = 7;                        // #7
        public const int MODULE_Sorting = 8;                        // #8
        public const int MODULE_ConditionalFormat = 9;              // #9
        public const int MODULE_DataBars = 10;                      // #10
        public const int MODULE_ColorScaleHeatmap = 11;             // #11
        /// <summary>
        /// IconSets takes 39 rather than continuing on from 11, so declaration order is not numeric
        /// order here. Duplicate const values compile without warning, so scan the whole list
        /// before choosing a new id.
        /// </summary>
        public const int MODULE_IconSets = 39;                     // #39
        /// <summary>
        /// From here the values resume at 13 and rise by one up to 38 (RealTimeData).
        /// DragDropRowReorder then jumps to 40, because 39 already belongs to IconSets.
        /// </summary>
        public const int MODULE_RowGrouping = 13;                  // #13
        public const int MODULE_LargeDataTurbo = 14;               // #14
        public const int MODULE_InfiniteScrollVirtual = 15;        // #15
        public const int MODULE_CustomCellPainting = 16;           // #16
        public const int MODULE_ThreeEnginesOneControl = 17;      // #17
        public const int MODULE_MultipleRowSelection = 18;       // #18
        public const int MODULE_MultipleCellSelection = 19;     // #19
        public const int MODULE_ColumnChooser = 20;              // #20
        public const int MODULE_FixedDataColumns = 21;          // #21
        public const int MODULE_FixedRows = 22;                // #22
        public const int MODULE_BandedView = 23;               // #23
        public const int MODULE_CopyPasteClipboard = 24;       // #24
        public const int MODULE_BuiltInContextMenu = 25;     // #25
        public const int MODULE_SaveRestoreLayout = 26;     // #26
        public const int MODULE_UnboundColumns = 27;      // #27
        public const int MODULE_TreeListView = 28;        // #28
        public const int MODULE_DirectoryListModule = 29;  // #29
        public const int MODULE_StreamingLoad = 30;      // #30
        public const int MODULE_PrintExport = 31;      // #31
        public const int MODULE_UndoRedo = 32;                     // #32
        public const int MODULE_TotalSummaries = 33;               // #33
        public const int MODULE_RowDensityDemo = 34;             // #34
        public const int MODULE_SavedFilterPresets = 35;        // #35
        public const int MODULE_DataValidation = 36;          // #36
        public const int MODULE_JsonHelperModule = 37;      // #37
        public const int MODULE_RealTimeData = 38;        // #38
        public const int MODULE_DragDropRowReorder = 40;      // #40
        public const int MODULE_PersistentRowState = 41;    // #41
        public const int MODULE_HonestLimits = 42;        // #42
        public const int MODULE_LiveDiagnostics = 43;     // #43
        public const int MODULE_Sparklines = 44;          // #44
        public const int MODULE_SmartColumnsGeneration = 45;  // #45
        public const int MODULE_IncrementalSearch = 46;     // #46
        public const int MODULE_CellEditors = 47;          // #47
        public const int MODULE_Countries = 48;            // #48
        public const int MODULE_ColumnReordering = 49;    // #49
        public const int MODULE_ThemeGallery = 50;        // #50
        public const int MODULE_ChangeTracking = 51;      // #51
        public const int MODULE_ViewStateRoundTrip = 52;  // #52
        public const int MODULE_QuickBindRecordsetDemo = 53;// #53
        public const int MODULE_TreeExpanderStyles = 54;    // #54
        public const int MODULE_PerRowHeight = 55;        // #55
        public const int MODULE_ColumnColours = 56;        // #56
        public const int MODULE_StatusBadges = 57;         // #57
        public const int MODULE_ThemeJsonAtomic = 58;     // #58
        /// <summary>
        /// Phase0Smoke is the lowest module id but is declared last, and it is the only zero in the
        /// class. A default or uninitialised int is also 0, so such a value passed as a module id
        /// would name this module.
        /// </summary>
        public const int MODULE_Phase0Smoke = 0;

        // Menu actions
        /// <summary>
        /// Action ids go to TurboDemo_ExecuteDemoAction and share the number space 1 and up with
        /// module ids. The same integer means different things depending on which native call
        /// receives it.
        /// </summary>
        public const int ACTION_AssertSmoke = 1;
        /// <summary>
        /// The action ids increase by exactly one in declaration order, so the next free action id
        /// is 46. Adding an action at the end needs no search for gaps, unlike the module list.
        /// </summary>
        public const int ACTION_CycleDataModes = 2;
        public const int ACTION_FireTestEvent = 3;
        public const int ACTION_CycleEngineLive = 4;
        public const int ACTION_SaveLayoutThenMutate = 5;
        public const int ACTION_RestoreLayout = 6;
        public const int ACTION_CycleRowDensity = 7;
        public const int ACTION_RunJsonHelperDemo = 8;
        public const int ACTION_TickRealTimeData = 9;
        public const int ACTION_RunHonestLimitsDemo = 10;
        public const int ACTION_RefreshLiveDiagnostics = 11;
        public const int ACTION_CycleMatchEntry = 12;
        public const int ACTION_OpenColumnChooser = 13;
        public const int ACTION_CopySelectedWithHeaders = 14;
        public const int ACTION_CopyDataOnly = 15;
        public const int ACTION_ApplyGroupedEdits = 16;
        public const int ACTION_UndoGrouped = 17;
        public const int ACTION_RedoGrouped = 18;
        public const int ACTION_RefreshRowDragDiag = 19;
        public const int ACTION_TreeExpandAllAction = 20;
        public const int ACTION_TreeCollapseAllAction = 21;
        public const int ACTION_OpenFindBarAction = 22;
        /// <summary>
        /// The seven theme actions take consecutive ids 23 to 29. The four built-in themes come
        /// first, then the three custom ones, so a range check from 23 to 29 covers exactly this
        /// group.
        /// </summary>
        public const int ACTION_ThemeBuiltinLight = 23;
        public const int ACTION_ThemeBuiltinDark = 24;
        public const int ACTION_ThemeBuiltinExcelClassic = 25;
        public const int ACTION_ThemeBuiltinHighContrast = 26;
        public const int ACTION_ThemeCustomOcean = 27;
        public const int ACTION_ThemeCustomSunset = 28;
        public const int ACTION_ThemeCustomForest = 29;
        public const int ACTION_ClearSavedFilter = 30;
        public const int ACTION_RecallShippedOnlyPreset = 31;
        public const int ACTION_AppendStreamingChunk = 32;
        public const int ACTION_OpenExportFolder = 33;
        public const int ACTION_ShowWhatChanged = 34;
        public const int ACTION_AcceptTrackedChanges = 35;
        public const int ACTION_RejectTrackedChanges = 36;
        public const int ACTION_SaveViewAndSelection = 37;
        public const int ACTION_ScrambleView              = 38;
        public const int ACTION_ReloadThenRestore         = 39;
        public const int ACTION_ChangePricesThenRefresh   = 40;
        public const int ACTION_NextExpanderStyle          = 41;
        public const int ACTION_ToggleExpanderSize        = 42;
        public const int ACTION_ToggleExpanderAccent       = 43;
        public const int ACTION_ResetRowHeights           = 44;
        public const int ACTION_ExpandAllBands            = 45;

        // Event ids
        /// <summary>
        /// Event ids are negative, which keeps them apart from the positive module and action ids
        /// when all arrive through one integer field. New event ids should continue downward from
        /// -2.
        /// </summary>
        public const int EVENT_TestEvent = -1;
        /// <summary>
        /// Only two event ids exist, -1 and -2. Every module and action id in this class is 0 or
        /// greater, so a negative value never matches either of those lists.
        /// </summary>
        public const int EVENT_BeforeTreeExpand = -2;
    }
}
