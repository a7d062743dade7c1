/* Stand-in for the two user32 calls of the instrument's drag, for Mono, which has no user32.dll.
   Moving a window is Windows' own work: both calls succeed and nothing moves. */
int ReleaseCapture(void) { return 1; }
int SendMessage(void *hWnd, int msg, int wParam, int lParam) { return 0; }
