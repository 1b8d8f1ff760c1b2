namespace SytaTia.XForms.Models.Enums
{
    /// <summary>
    /// Kinds of menu entry; the portal names them in NativeAppSettings.Menu.
    /// </summary>
    public enum MenuItemType
    {
        Blank,
        ButtonMenu,
        Home,
        Listing,
        Page,
        Highlights,
        News,
        Events,
        Imprint,
        Contact,
        Search,
        Offer,
        AroundMe,
        Beacon,
        Settings,
        Scanner
    }
}
