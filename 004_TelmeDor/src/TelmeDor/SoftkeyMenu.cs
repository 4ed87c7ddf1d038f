/*
 * Holds a softkey menu's public state: a regular and an F12 menu, the active and parent menus, the
 * owning and parent forms and panels, two flags, and button colors derived from the system menu
 * color.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
    public class SoftkeyMenu
    {
        public Menu MenuValue;
        public Menu MenuValueF12;
        public Menu ActiveMenu;
        public Menu ParentMenu;
        public VELRETORFormBase ThisForm;
        public VELRETORFormPanelBase ThisPanel;
        public VELRETORFormBase ParentForm;
        public VELRETORFormPanelBase ParentPanel;
        public bool bOperation;
        public bool CloseLetItBe = true;
        /// <summary>
        /// Each channel is cut to three quarters by integer division, so a menu color of
        /// (240,240,240) gives (180,180,180).
        /// </summary>
        public Color ButtonBackColor = Color.FromArgb(SystemColors.Menu.R * 3 / 4, SystemColors.Menu.G * 3 / 4, SystemColors.Menu.B * 3 / 4);
        public Color ButtonForeColor = SystemColors.MenuText;
        public Color ButtonSelectedColor = SystemColors.HighlightText;
        /// <summary>
        /// 240 * 83 / 100 truncates to 199.
        /// </summary>
        public Color ButtonBorderColor = Color.FromArgb(SystemColors.Menu.R * 83 / 100, SystemColors.Menu.G * 83 / 100, SystemColors.Menu.B * 83 / 100);
        /// <summary>
        /// Keeps red, halves green and drops blue: (240,240,240) gives (240,120,0).
        /// </summary>
        public Color ButtonBackColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G / 2, 0);
        public Color ButtonForeColorF12 = SystemColors.MenuText;
        public Color ButtonSelectedColorF12 = Color.White;
        public Color ButtonSelectedBackColorF12 = Color.Empty;
        /// <summary>
        /// Two thirds green gives (240,160,0) for that input.
        /// </summary>
        public Color ButtonBorderColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G * 2 / 3, 0);
    }
}
