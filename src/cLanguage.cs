/// <summary>
/// Texts shown to the player.
/// </summary>
public static class cLanguage
{
    /// <summary>
    /// The \n splits the message over two lines.
    /// </summary>
    public static string SUPERMESSAGE___MAIN_PLAYER_LOST_JOYPAD___DEFAULT = "The controller was disconnected.\nReconnect it, or press a button on another controller, to continue.";
    public static string GUI_SHOP_ITEMISLOCKED = "This item is locked.";
    public static string CRAFT_ENCHANTMENT_INCOMPATIBLE = "This Power Gem can't be applied to that item.";
    public static string GAMEPAD_NOJOYPADFOUND = "No controller was found. Connect one and try again.";
    public static string GUI_MAINMENU_ENTER_GAME = "Enter Game";
    public static string GUI_MAINMENU_DELETE_GAME = "Delete Game";
    public static string GUI_MESSAGE_EXIT_APPLICATION = "Are you sure you want to quit?";
    public static string GUI_MESSAGE_EXIT_APPLICATION_TITLE = "Quit";
    public static string GUI_PLAYERCREATE_ERROR_CANNOT_CREATE_CHARACTER = "The character can't be created.";
    public static string GUI_MESSAGE_DELETEGAME = "Delete this game? This can't be undone.";
    public static string GUI_MESSAGE_DELETEGAME_TITLE = "Delete Game";

    public static string GUI_SHOP_SELLPRICE_SMARTBOX(int priceIn)
    {
        // For example, priceIn 25 gives "Sells for 25 gold"; the value is not formatted further.
        return "Sells for " + priceIn + " gold";
    }

    public static string REVIEW_BEG(int timesLeftIn, out string titleOut)
    {
        titleOut = "Enjoying the game?";
        // Zero or a negative count gives the final-ask text. The title is the same either way.
        if (timesLeftIn <= 0)
        {
            return "This is the last time we ask: if you like the game, a review in the store helps a lot!";
        }
        return "If you like the game, please leave a review in the store. It helps a lot!";
    }
}
