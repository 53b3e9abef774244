/*
 * Declares, in FyberPlugin, a nine-member enum with implicit values zero through eight.
 */
namespace FyberPlugin
{
    public enum UserEducation
    {
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate
    }


}
