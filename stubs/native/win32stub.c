/* Stand-in for the Windows side of the host: user32.dll and the native plugin
   U3DWindowEventsControl that App.cs and BonusGameplayScreen.cs import. Every function
   does nothing and returns zero; Game.dll.config maps the DLL names here with Mono's dllmap. */
void *LoadCursorFromFile(const void *filename) { return 0; }
void *GetForegroundWindow(void) { return 0; }
int ShowWindow(void *window, int command) { return 0; }
int SystemParametersInfo(unsigned int action, unsigned int param, const void *value, unsigned int winIni) { return 0; }
void win32_proc_set_fullscreen_callback(void *callback) {}
void win32_proc_set_log_callback(void *callback) {}
int win32_proc_intercept_init(void) { return 0; }
void win32_proc_intercept_release(void) {}
void *win32_proc_get_default_cursor(void) { return 0; }
