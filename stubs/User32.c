/* Stand-in for Windows' user32 SendMessage: hands each message to the callback that the stubs register
   (Stubs.User32), which delivers it to the window with that handle on its UI thread. */
typedef int (*send_message_callback)(int hwnd, int msg, int wparam, void *lparam);

static send_message_callback callback;

void RegisterSendMessage(send_message_callback f)
{
    callback = f;
}

int SendMessage(int hwnd, int msg, int wparam, void *lparam)
{
    return callback ? callback(hwnd, msg, wparam, lparam) : 0;
}
