namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// A security key's Menu level: 1 is a main-menu module (the value the module lists test as a
    /// literal); its sub-parents and their children follow in order.
    /// </summary>
    public enum MenuType
    {
        Menu = 1,
        SubParent = 2,
        Child = 3
    }
}
