public enum TextStyleType
{
    /// <summary>
    /// TitleBig is zero, the default when a style field is unset.
    /// </summary>
    TitleBig,
    TitleContent,
    Text,
    Button,
    BigContent,
    BigButton
}
