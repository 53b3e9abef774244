/*
 * Declares, in FyberPlugin, a four-member enum with implicit values zero through three.
 */
namespace FyberPlugin
{
    public enum UserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    }

}
