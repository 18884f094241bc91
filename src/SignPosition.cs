namespace PDF_Signer_Icon
{
    /// <summary>
    /// Position of the visible stamp, stored in the registry as its number (0 is the default).
    /// </summary>
    public enum SignPosition { UpLeft, UpRight, DownLeft, DownRight, Custom, Coord }
}
