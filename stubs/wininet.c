/* Stand-in for Windows' wininet.dll, built into libwininet.so: InternetGetConnectedState reports a
   connection when a network interface other than loopback is up. */
#include <ifaddrs.h>
#include <net/if.h>

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *entry;
    int connected = 0;
    *flags = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (entry = list; entry; entry = entry->ifa_next)
        if ((entry->ifa_flags & IFF_UP) && !(entry->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    freeifaddrs(list);
    return connected;
}
