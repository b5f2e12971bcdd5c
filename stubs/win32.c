/*
 * Stand-in for the three Windows calls that DravoVik makes through P/Invoke and that a machine
 * without Windows lacks: user32's GetScrollPos and SetScrollPos (Form1's syntax highlighting) and
 * shell32's SHChangeNotify (SettingsDialog's file association). They return 0 or do nothing.
 * src/App.config maps user32.dll and shell32.dll to this library for Mono.
 */
int GetScrollPos(void *hWnd, int nBar) { return 0; }

int SetScrollPos(void *hWnd, int nBar, int nPos, int bRedraw) { return 0; }

void SHChangeNotify(int wEventId, int uFlags, void *dwItem1, void *dwItem2) { }
