/*
 * Declares a category type with no members.
 */
namespace WindowPosPL
{
    public class CategoryPL
    {
    }
}
