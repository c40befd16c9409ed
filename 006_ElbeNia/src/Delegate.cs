/*
 * Declares two delegate types for menu callbacks, one taking a panel index.
 */
namespace ElbeNia
{
    public delegate void _addMenuShortcut(object sender, int panelIndex);
    public delegate void _menuButtonclick(string menuId, string menuText, string menuTag);
}
