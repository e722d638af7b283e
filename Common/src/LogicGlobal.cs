// The dropdown rows' event numbers, which the hall's and the game's dialogs share (DropDownPlayerItem).
public static class LogicGlobal
{
    public static class EventID
    {
        public const int ActBetFixDropdownBtn = 20001;
    }
}
