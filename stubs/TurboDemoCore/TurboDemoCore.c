/*
 * STAND-IN for the native grid engine TurboDemoCore.dll, which can't be had here.
 *
 * It exports the 15 functions that NativeMethods (src/NativeMethods.cs) binds by ordinal, so
 * the shell's own code can run: each instance owns a plain child window, records the module,
 * action, option and column values it is given, lists a real folder into rows that the
 * diagnostics calls read back and the window shows one line each, and reports the last call in
 * its status text. It holds no demo datasets and renders no grid: a demo module has 0 rows.
 *
 * Build: x86_64-w64-mingw32-gcc -shared -o TurboDemoCore.dll TurboDemoCore.c TurboDemoCore.def
 *        -luser32 -lgdi32 -static-libgcc
 */
#include <windows.h>
#include <stdio.h>
#include <stdlib.h>
#include <wchar.h>

#define EXPORT __stdcall

/* DemoEventSink in src/DemoEventSink.cs. */
typedef void (__stdcall *DemoEventSink)(int eventId, int p1, int p2, const wchar_t *text);

#define ACTION_FireTestEvent 3
#define EVENT_TestEvent (-1)
#define ERR_NULL_HANDLE 1
#define ERR_BAD_ARGUMENT 2
#define ERR_NO_FOLDER 3

typedef struct Instance
{
    HWND hwnd;
    DemoEventSink sink;
    int moduleId;
    wchar_t **rows;
    int rowCount;
    int rowCapacity;
    wchar_t status[1024];
} Instance;

static HINSTANCE g_module;
static const wchar_t ClassName[] = L"TurboDemoCoreStandIn";

BOOL WINAPI DllMain(HINSTANCE module, DWORD reason, LPVOID reserved)
{
    (void)reserved;
    if (reason == DLL_PROCESS_ATTACH) g_module = module;
    return TRUE;
}

static void SetStatus(Instance *inst, const wchar_t *format, ...)
{
    va_list args;
    va_start(args, format);
    _vsnwprintf(inst->status, sizeof inst->status / sizeof inst->status[0] - 1, format, args);
    va_end(args);
    inst->status[sizeof inst->status / sizeof inst->status[0] - 1] = L'\0';
    if (inst->hwnd) InvalidateRect(inst->hwnd, NULL, TRUE);
}

static void ClearRows(Instance *inst)
{
    for (int i = 0; i < inst->rowCount; i++) free(inst->rows[i]);
    free(inst->rows);
    inst->rows = NULL;
    inst->rowCount = inst->rowCapacity = 0;
}

static void AddRow(Instance *inst, const wchar_t *text)
{
    if (inst->rowCount == inst->rowCapacity)
    {
        int capacity = inst->rowCapacity ? inst->rowCapacity * 2 : 64;
        wchar_t **grown = (wchar_t **)realloc(inst->rows, capacity * sizeof *grown);
        if (!grown) return;
        inst->rows = grown;
        inst->rowCapacity = capacity;
    }
    wchar_t *copy = _wcsdup(text);
    if (copy) inst->rows[inst->rowCount++] = copy;
}

/* Adds every entry of root\rel as a row holding its path relative to root, then walks the
   subfolders while levels remain (levels < 0: no limit). Linked folders are not entered. */
static void ListFolder(Instance *inst, const wchar_t *root, const wchar_t *rel, int levels)
{
    wchar_t pattern[MAX_PATH * 4];
    WIN32_FIND_DATAW found;
    if (_snwprintf(pattern, MAX_PATH * 4, rel[0] ? L"%ls\\%ls\\*" : L"%ls\\*", root, rel) < 0) return;
    HANDLE find = FindFirstFileW(pattern, &found);
    if (find == INVALID_HANDLE_VALUE) return;
    do
    {
        if (wcscmp(found.cFileName, L".") == 0 || wcscmp(found.cFileName, L"..") == 0) continue;
        wchar_t child[MAX_PATH * 4];
        if (_snwprintf(child, MAX_PATH * 4, rel[0] ? L"%ls\\%ls" : L"%ls%ls", rel, found.cFileName) < 0) continue;
        AddRow(inst, child);
        if ((found.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY)
            && !(found.dwFileAttributes & FILE_ATTRIBUTE_REPARSE_POINT) && levels != 1)
            ListFolder(inst, root, child, levels - 1);
    } while (FindNextFileW(find, &found));
    FindClose(find);
}

static LRESULT CALLBACK StandInWndProc(HWND hwnd, UINT msg, WPARAM wParam, LPARAM lParam)
{
    if (msg == WM_PAINT)
    {
        Instance *inst = (Instance *)GetWindowLongPtrW(hwnd, GWLP_USERDATA);
        PAINTSTRUCT ps;
        RECT client;
        TEXTMETRICW metrics;
        HDC dc = BeginPaint(hwnd, &ps);
        GetClientRect(hwnd, &client);
        GetTextMetricsW(dc, &metrics);
        SetBkMode(dc, TRANSPARENT);
        if (inst)
        {
            int y = 2;
            TextOutW(dc, 4, y, inst->status, (int)wcslen(inst->status));
            for (int i = 0; i < inst->rowCount && y < client.bottom; i++)
            {
                y += metrics.tmHeight;
                TextOutW(dc, 4, y, inst->rows[i], (int)wcslen(inst->rows[i]));
            }
        }
        EndPaint(hwnd, &ps);
        return 0;
    }
    return DefWindowProcW(hwnd, msg, wParam, lParam);
}

Instance *EXPORT TurboDemo_Create(HWND parent, int width, int height)
{
    static ATOM registered;
    if (!registered)
    {
        WNDCLASSW wc = {0};
        wc.lpfnWndProc = StandInWndProc;
        wc.hInstance = g_module;
        wc.hCursor = LoadCursorW(NULL, (LPCWSTR)IDC_ARROW);
        wc.hbrBackground = (HBRUSH)(COLOR_WINDOW + 1);
        wc.lpszClassName = ClassName;
        registered = RegisterClassW(&wc);
        if (!registered) return NULL;
    }
    Instance *inst = (Instance *)calloc(1, sizeof *inst);
    if (!inst) return NULL;
    inst->hwnd = CreateWindowExW(0, ClassName, L"", WS_CHILD | WS_VISIBLE,
                                 0, 0, width, height, parent, NULL, g_module, NULL);
    if (!inst->hwnd)
    {
        free(inst);
        return NULL;
    }
    SetWindowLongPtrW(inst->hwnd, GWLP_USERDATA, (LONG_PTR)inst);
    SetStatus(inst, L"Stand-in engine: created %dx%d, no module loaded", width, height);
    return inst;
}

void EXPORT TurboDemo_Destroy(Instance *inst)
{
    if (!inst) return;
    if (IsWindow(inst->hwnd))
    {
        SetWindowLongPtrW(inst->hwnd, GWLP_USERDATA, 0);
        DestroyWindow(inst->hwnd);
    }
    ClearRows(inst);
    free(inst);
}

void EXPORT TurboDemo_Resize(Instance *inst, int width, int height)
{
    if (!inst) return;
    MoveWindow(inst->hwnd, 0, 0, width, height, TRUE);
    SetStatus(inst, L"Stand-in engine: module %d resized to %dx%d", inst->moduleId, width, height);
}

int EXPORT TurboDemo_LoadDemoModule(Instance *inst, int moduleId)
{
    if (!inst) return ERR_NULL_HANDLE;
    ClearRows(inst);
    inst->moduleId = moduleId;
    SetStatus(inst, L"Stand-in engine: module %d loaded, 0 rows (no demo data in the stand-in)", moduleId);
    return 0;
}

int EXPORT TurboDemo_SetDemoOption(Instance *inst, int optionId, int value)
{
    if (!inst) return ERR_NULL_HANDLE;
    SetStatus(inst, L"Stand-in engine: module %d option %d set to %d", inst->moduleId, optionId, value);
    return 0;
}

int EXPORT TurboDemo_ExecuteDemoAction(Instance *inst, int actionId)
{
    if (!inst) return ERR_NULL_HANDLE;
    if (actionId == ACTION_FireTestEvent && inst->sink)
    {
        wchar_t text[64];
        _snwprintf(text, 63, L"test event from module %d", inst->moduleId);
        text[63] = L'\0';
        inst->sink(EVENT_TestEvent, inst->moduleId, actionId, text);
        SetStatus(inst, L"Stand-in engine: module %d action %d sent the test event", inst->moduleId, actionId);
    }
    else
        SetStatus(inst, L"Stand-in engine: module %d action %d recorded, %d rows", inst->moduleId, actionId, inst->rowCount);
    return 0;
}

void EXPORT TurboDemo_SetEventSink(Instance *inst, DemoEventSink sink)
{
    if (inst) inst->sink = sink;
}

HWND EXPORT TurboDemo_GetGridHwnd(Instance *inst)
{
    return inst ? inst->hwnd : NULL;
}

static int CopyText(const wchar_t *text, wchar_t *buffer, int bufferChars)
{
    if (!buffer || bufferChars <= 0) return ERR_BAD_ARGUMENT;
    wcsncpy(buffer, text, bufferChars - 1);
    buffer[bufferChars - 1] = L'\0';
    return 0;
}

int EXPORT TurboDemo_GetStatusText(Instance *inst, wchar_t *buffer, int bufferChars)
{
    if (!inst) return ERR_NULL_HANDLE;
    return CopyText(inst->status, buffer, bufferChars);
}

int EXPORT TurboDemo_GetRowCountForDiagnostics(Instance *inst)
{
    return inst ? inst->rowCount : -ERR_NULL_HANDLE;
}

/* Column 0 holds the entry's path relative to the listed folder; the stand-in has no other column. */
int EXPORT TurboDemo_GetCellTextForDiagnostics(Instance *inst, int row, int col, wchar_t *buffer, int bufferChars)
{
    if (!inst) return ERR_NULL_HANDLE;
    if (row < 0 || row >= inst->rowCount || col != 0)
    {
        CopyText(L"", buffer, bufferChars);
        return ERR_BAD_ARGUMENT;
    }
    return CopyText(inst->rows[row], buffer, bufferChars);
}

/* mode 0 lists one level, mode 2 two levels (the lazy tree), any other mode every level. */
int EXPORT TurboDemo_LoadDirectoryPathMode(Instance *inst, const wchar_t *path, int mode)
{
    if (!inst) return ERR_NULL_HANDLE;
    ClearRows(inst);
    DWORD attributes = path ? GetFileAttributesW(path) : INVALID_FILE_ATTRIBUTES;
    if (attributes == INVALID_FILE_ATTRIBUTES || !(attributes & FILE_ATTRIBUTE_DIRECTORY))
    {
        SetStatus(inst, L"Stand-in engine: module %d mode %d, folder %ls not found, 0 entries",
                  inst->moduleId, mode, path ? path : L"(null)");
        return ERR_NO_FOLDER;
    }
    wchar_t root[MAX_PATH * 4];
    CopyText(path, root, MAX_PATH * 4);
    size_t length = wcslen(root);
    if (length > 0 && (root[length - 1] == L'\\' || root[length - 1] == L'/')) root[length - 1] = L'\0';
    ListFolder(inst, root, L"", mode == 0 ? 1 : mode == 2 ? 2 : -1);
    SetStatus(inst, L"Stand-in engine: module %d mode %d, folder %ls listed, %d entries",
              inst->moduleId, mode, path, inst->rowCount);
    return 0;
}

int EXPORT TurboDemo_LoadDirectoryPath(Instance *inst, const wchar_t *path, int recurse)
{
    return TurboDemo_LoadDirectoryPathMode(inst, path, recurse ? 1 : 0);
}

int EXPORT TurboDemo_SetColumnVisible(Instance *inst, int colIndex, int visible)
{
    if (!inst) return ERR_NULL_HANDLE;
    SetStatus(inst, L"Stand-in engine: module %d column %d %ls", inst->moduleId, colIndex, visible ? L"shown" : L"hidden");
    return 0;
}

void EXPORT TurboDemo_NotifyFirstRealSize(Instance *inst)
{
    if (!inst) return;
    RECT client;
    GetClientRect(inst->hwnd, &client);
    SetStatus(inst, L"Stand-in engine: module %d first real size %ldx%ld", inst->moduleId, client.right, client.bottom);
}
