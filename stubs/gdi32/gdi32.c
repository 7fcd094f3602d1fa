/* Stand-in for Windows' Gdi32.dll under Mono: MigrateToOffice365's constructor calls
   CreateRoundRectRgn and hands the result to Region.FromHrgn. Mono's Region.FromHrgn takes
   a libgdiplus region, so this returns one for the rectangle (the rounded corners are left out).
   Built by src/SyviNex.csproj into libGdi32.so beside SyviNex.exe. */
typedef struct { int X, Y, Width, Height; } GpRect;
extern int GdipCreateRegionRectI(const GpRect *rect, void **region);

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
    GpRect rect = { left, top, right - left, bottom - top };
    void *region = 0;
    if (GdipCreateRegionRectI(&rect, &region) != 0)
        return 0;
    return region;
}
