/*
 * Declares FileType and ElementType; FileParser marks "<?" declarations as Definition and "<!--"
 * comments as Comment.
 */
namespace Syvezo.Xml
{
    public enum FileType
    {
        Unknown = 0,
        New = 1,
        Base = 2,
        Database = 3,
        Graphics = 4,
        Window = 5,
        GameElements = 6,
        Ruleset_Export = 7
    }

    public enum ElementType
    {
        Definition = 0,
        Comment = 1,
        Element = 2
    }
}
