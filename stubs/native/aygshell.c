/* Stands in for the phone's aygshell, the vibration motor: each start and stop is written to
 * standard error with a millisecond clock. */
#include <stdio.h>
#include <time.h>

static long long Milliseconds(void)
{
    struct timespec oNow;
    clock_gettime(CLOCK_MONOTONIC, &oNow);
    return oNow.tv_sec * 1000LL + oNow.tv_nsec / 1000000;
}

int Vibrate(int cvn, void *pvn, unsigned int fRepeat, unsigned int dwTimeout)
{
    fprintf(stderr, "vibrate on %lld\n", Milliseconds());
    return 0;
}

int VibrateStop(void)
{
    fprintf(stderr, "vibrate off %lld\n", Milliseconds());
    return 0;
}

/* One amplitude level; no frequency control. */
int VibrateGetDeviceCaps(int caps)
{
    return caps == 0 ? 1 : 0;
}
