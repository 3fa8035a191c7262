/*
 * Stand-in for Windows' user32.dll, which is not there under Mono: the two functions that
 * NavIndicatorForm.Widget1_MouseDown calls to hand a left press to Windows as a title-bar drag.
 * Built into libuser32.so, which Mono finds for "user32.dll". The move itself is Windows' and
 * does not happen here.
 */

/* Frees the mouse from the control that holds it; Win32's BOOL TRUE. */
int ReleaseCapture(void)
{
    return 1;
}

/* Takes the window message; 0, as Windows returns for WM_NCLBUTTONDOWN once it is handled. */
int SendMessage(void *hWnd, int m, int w, int l)
{
    return 0;
}
