/* Stands in for the phone's coredll: the window in front is the top-most viewable child of the
 * X root window. */
#include <stdint.h>
#include <X11/Xlib.h>

static Display *oDisplay;

/* A window closed between XQueryTree and its attributes is skipped, not fatal. */
static int IgnoreError(Display *oDisplay, XErrorEvent *oEvent)
{
    return 0;
}

intptr_t GetForegroundWindow(void)
{
    Window oRoot, oParent, *aChildren = NULL;
    unsigned int iCount, iIndex;
    XWindowAttributes oAttributes;
    XErrorHandler oOldHandler;
    intptr_t iResult = 0;

    if (oDisplay == NULL && (oDisplay = XOpenDisplay(NULL)) == NULL)
        return 0;
    oOldHandler = XSetErrorHandler(IgnoreError);
    /* XQueryTree lists the children bottom first, so the search runs from the end. */
    if (XQueryTree(oDisplay, DefaultRootWindow(oDisplay), &oRoot, &oParent, &aChildren, &iCount))
    {
        for (iIndex = iCount; iIndex > 0 && iResult == 0; iIndex--)
        {
            if (XGetWindowAttributes(oDisplay, aChildren[iIndex - 1], &oAttributes)
                && oAttributes.map_state == IsViewable)
                iResult = aChildren[iIndex - 1];
        }
        if (aChildren != NULL)
            XFree(aChildren);
    }
    XSync(oDisplay, False);
    XSetErrorHandler(oOldHandler);
    return iResult;
}
