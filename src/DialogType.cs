/// <summary>
/// Two enums. DialogShow sets how a new dialog treats one that is already open, as each member's
/// comment says. DialogType names the dialogs that can be shown.
/// </summary>
[System.Serializable]
public enum DialogShow
{
    //If another dialog is already on then do nothing
    DONT_SHOW_IF_OTHERS_SHOWING,

    //If another dialog is already on then close it
    //and show the current dialog
    REPLACE_CURRENT,

    //If another dialog is already on then stack this 
    //dialog on top of it
    STACK,

    //When this dialog is closed show the 
    //previous dialog
    SHOW_PREVIOUS,

    //If another dialog is already on then switch to 
    //current dialog but keep the other in the live dialogs
    OVER_CURRENT

}

/// <summary>
/// Values follow declaration order, from QuitGame at 0 to RateGame at 7.
/// </summary>
public enum DialogType
{
    QuitGame,
    Pause,
    Settings,
    YesNo,
    Ok,
    Shop,
    Win,
    RateGame
}
