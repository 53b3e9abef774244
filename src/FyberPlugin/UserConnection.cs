/*
 * Declares, in FyberPlugin, a two-member enum with implicit values zero and one.
 */
namespace FyberPlugin
{
    public enum UserConnection
    {
        wifi,
        three_g
    }


}
