namespace SimpleJSON
{

    /// <summary>
    /// The enumeration of different node types supported by our xcode side.
    /// </summary>
    public enum JSONNodeType
    {
        /// <summary>
        /// No member is 0, so default(JSONNodeType) is unnamed. Custom is 0xFF, which is 255, well
        /// above the others.
        /// </summary>
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
        Custom = 0xFF
    }

    /// <summary>
    /// The different types of output formatting you can choose for the generated JSON string
    /// </summary>
    public enum JSONTextMode
    {
        /// <summary>
        /// This one prints all output on a single line.
        /// </summary>
        Compact,

        /// <summary>
        /// This prints each item on a new line. (not recommended for bigger JSON)
        /// </summary>
        Indent
    }
    
}
