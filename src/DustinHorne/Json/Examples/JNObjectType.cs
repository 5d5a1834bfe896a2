namespace DustinHorne.Json.Examples {
    /// <summary>
    /// BaseClass is 0 and SubClass is 1 when stored as ints.
    /// </summary>
    public enum JNObjectType {
        BaseClass,
        SubClass
    } // public enum JNObjectType
} // namespace DustinHorne.Json.Examples
