/*
 * Contract for a single Clear method that takes no arguments and returns nothing.
 */
namespace Velmeren.FormControl
{
    public interface IClearable
    {
        void Clear();
    }
}
