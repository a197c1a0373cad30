/*
 * Base for factories whose CreateInstance returns a new object.
 */
namespace RemObjects.SDK
{
    public abstract class TypeActivator
    {
        public abstract object CreateInstance();

        public TypeActivator()
        {
        }
    }
}
