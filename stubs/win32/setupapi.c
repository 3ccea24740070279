/* Stand-in for the Windows setupapi device enumeration (SetupAPI, used by HandelDevices): the
 * SetupDi* calls list the devices of this machine, which are the simulated boards played by the
 * board library stand-in: on USB (position = the .ini's device_number) 0 udxp, 1 mercury,
 * 2 mercury-4, 3 dxpx10p (saturn); on PCI/PXI an xmap and an stj.
 * Strings are UTF-8 (Mono passes CharSet.Auto as Ansi); sizes are in bytes, as the Ansi calls
 * count them; SP_DEVINFO_DATA has the C# layout (cbSize, ClassGuid, DevInst, IntPtr Reserved). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

typedef struct {
    uint32_t cbSize;
    GUID ClassGuid;
    uint32_t DevInst;
    uintptr_t Reserved;
} SP_DEVINFO_DATA;

#define DIGCF_ALLCLASSES 0x04
#define DIGCF_DEVICEINTERFACE 0x10
#define SPDRP_HARDWAREID 0x01
#define SPDRP_LOCATION_INFORMATION 0x0D
#define SPDRP_BUSNUMBER 0x15
#define SPDRP_ADDRESS 0x1C
#define REG_NONE 0
#define REG_SZ 1
#define REG_DWORD 4
#define REG_MULTI_SZ 7

/* setup classes: USB devices, other devices (the PLX 9054 bridge); interface class: Cypress USB */
static const GUID CLASS_USB = { 0x36FC9E60, 0xC465, 0x11CF, { 0x80, 0x56, 0x44, 0x45, 0x53, 0x54, 0x00, 0x00 } };
static const GUID CLASS_PLX = { 0x4d36e97e, 0xe325, 0x11ce, { 0xbf, 0xc1, 0x08, 0x00, 0x2b, 0xe1, 0x03, 0x18 } };
static const GUID IFACE_CYPRESS = { 0xAE18AA60, 0x7F6A, 0x11d4, { 0x97, 0xDD, 0x00, 0x01, 0x02, 0x29, 0xB9, 0x59 } };

static const struct device {
    const GUID *setup_class, *interface_class;
    const char *hardware_ids;   /* REG_MULTI_SZ: each id ends with a NUL, the list with another */
    const char *instance_id, *location;
    uint32_t bus, address;      /* address: PCI device number << 16 | function */
} devices[] = {
    { &CLASS_USB, &IFACE_CYPRESS, "USB\\VID_10E9&PID_0B01&REV_0100\0USB\\VID_10E9&PID_0B01\0",
      "USB\\VID_10E9&PID_0B01\\5&1A2B3C4D&0&1", "Port_#0001.Hub_#0001", 0, 1 },
    { &CLASS_USB, &IFACE_CYPRESS, "USB\\VID_10E9&PID_0702&REV_0100\0USB\\VID_10E9&PID_0702\0",
      "USB\\VID_10E9&PID_0702\\5&1A2B3C4D&0&2", "Port_#0002.Hub_#0001", 0, 2 },
    { &CLASS_USB, &IFACE_CYPRESS, "USB\\VID_10E9&PID_0703&REV_0100\0USB\\VID_10E9&PID_0703\0",
      "USB\\VID_10E9&PID_0703\\5&1A2B3C4D&0&3", "Port_#0003.Hub_#0001", 0, 3 },
    { &CLASS_USB, &IFACE_CYPRESS, "USB\\VID_10E9&PID_0701&REV_0100\0USB\\VID_10E9&PID_0701\0",
      "USB\\VID_10E9&PID_0701\\5&1A2B3C4D&0&4", "Port_#0004.Hub_#0001", 0, 4 },
    { &CLASS_PLX, NULL, "PCI\\VEN_1C40&DEV_0101&SUBSYS_01011C40&REV_01\0PCI\\VEN_1C40&DEV_0101\0",
      "PCI\\VEN_1C40&DEV_0101&SUBSYS_01011C40&REV_01\\4&2F0E5A1&0&0068", "PCI bus 5, device 13, function 0", 5, 13 << 16 },
    { &CLASS_PLX, NULL, "PCI\\VEN_10B5&DEV_9054&SUBSYS_905410B5&REV_0B\0PCI\\VEN_10B5&DEV_9054\0",
      "PCI\\VEN_10B5&DEV_9054&SUBSYS_905410B5&REV_0B\\4&2F0E5A1&0&0070", "PCI bus 5, device 14, function 0", 5, 14 << 16 },
};
#define DEVICE_COUNT (sizeof devices / sizeof devices[0])

/* A device information set: the table positions of its members. */
struct set { uint32_t count; uint32_t member[DEVICE_COUNT]; };

/* With DIGCF_DEVICEINTERFACE the guid is an interface class, else a setup class;
 * DIGCF_ALLCLASSES takes every device. All devices are present. */
void *SetupDiGetClassDevs(const GUID *guid, const char *enumerator, void *hwnd, uint32_t flags)
{
    struct set *set = calloc(1, sizeof *set);
    for (uint32_t i = 0; i < DEVICE_COUNT; i++) {
        const GUID *class = flags & DIGCF_DEVICEINTERFACE ? devices[i].interface_class : devices[i].setup_class;
        if (flags & DIGCF_ALLCLASSES || (guid && class && memcmp(class, guid, sizeof *guid) == 0))
            set->member[set->count++] = i;
    }
    return set;
}

int SetupDiDestroyDeviceInfoList(void *set)
{
    free(set);
    return 1;
}

int SetupDiEnumDeviceInfo(struct set *set, uint32_t index, SP_DEVINFO_DATA *data)
{
    if (data->cbSize != sizeof *data || index >= set->count)
        return 0;
    data->ClassGuid = *devices[set->member[index]].setup_class;
    data->DevInst = set->member[index] + 1;   /* the device's node handle */
    data->Reserved = 0;
    return 1;
}

/* Copies size bytes of value into buffer if buffer_size allows; sets required either way. */
static int give(const void *value, uint32_t size, void *buffer, uint32_t buffer_size, uint32_t *required)
{
    if (required)
        *required = size;
    if (!buffer || buffer_size < size)
        return 0;
    memcpy(buffer, value, size);
    return 1;
}

int SetupDiGetDeviceInstanceId(void *set, SP_DEVINFO_DATA *data, char *id, uint32_t size, uint32_t *required)
{
    const char *value = devices[data->DevInst - 1].instance_id;
    return give(value, strlen(value) + 1, id, size, required);
}

int SetupDiGetDeviceRegistryProperty(void *set, SP_DEVINFO_DATA *data, uint32_t property,
                                     uint32_t *type, void *buffer, uint32_t size, uint32_t *required)
{
    const struct device *dev = &devices[data->DevInst - 1];
    const char *ids = dev->hardware_ids;
    uint32_t length = 0;
    switch (property) {
    case SPDRP_HARDWAREID:
        while (ids[length]) length += strlen(ids + length) + 1;
        *type = REG_MULTI_SZ;
        return give(ids, length + 1, buffer, size, required);
    case SPDRP_LOCATION_INFORMATION:
        *type = REG_SZ;
        return give(dev->location, strlen(dev->location) + 1, buffer, size, required);
    case SPDRP_BUSNUMBER:
        *type = REG_DWORD;
        return give(&dev->bus, 4, buffer, size, required);
    case SPDRP_ADDRESS:
        *type = REG_DWORD;
        return give(&dev->address, 4, buffer, size, required);
    }
    *type = REG_NONE;   /* a property the device does not have */
    return 0;
}
