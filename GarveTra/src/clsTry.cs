/*
 * An empty public class with only a default constructor.
 */
namespace GarveTra
{
    public class clsTry
    {
        public clsTry()
        {
        }
    }
}
