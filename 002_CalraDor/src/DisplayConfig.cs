namespace CalraDor
{
    /* DisplayConfig class contains public static variables that originated as parameters of CalraDorPG.cpp. */
    public static class DisplayConfig
    {
        /// <summary>
        /// Default layout in pixels; the margins and bar sizes are taken off the screen area
        /// available to the operator surface.
        /// </summary>
        public static int
            DefaultScreenWidth = 800, /*default screen size*/
            DefaultScreenHeight = 600,
            UserScreenTopMargin = 50,  //stagging bar space at top of the Soft HMI surface
            UserScreenBottomMargin = 40, //stagging bar space at bottom of the Soft HMI surface
            UserSideBarWidth = 48, //the width of the label containing the arrow button between two bars
            UserSideFormWidth = 142, //full width with the follow button that the arrow button expands to
            UserMenuBarHeight = 22;/* menu bar at base of control tower - always visible because it has the exit button*/
        /// <summary>
        /// Both thresholds are 1, so a pointer move or slide is accepted almost at once.
        /// </summary>
        public static int Touch_move_threshold = 1; //displatement required before verifying pointer-based keyboard move event
        public static int Touch_time_threshold = 1;// time delay required before verifying pointer slide event
        /// <summary>
        /// Orientation and visibility flags for the button bars. SidebarTall only matters when
        /// SidebarVertical is true.
        /// </summary>
        public static bool
            FullHeightEnabled = false, /*is the max display height 400 or 600, because 600 has 2 extra lines of buttons */
            SidebarVertical = false, //is the button bar vertical or (false) horizontal
            SidebarTall = true, //used for vertically oriented sidebar - is it 2 (false) or 3 rows (true) of buttons
            DisplayWide = true, /* is the display horizontal (wide) or vertical */
            DisplayVerticalNotFill = true,  //in vertical orientation more than 3:4 ratio - display does not fit
            DisplayMOPvisible = true; /* is the (M) M function, (O) Offset number and (P) Program number visible in the button bar or not*/

    }
}
