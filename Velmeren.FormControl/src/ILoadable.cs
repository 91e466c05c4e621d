/*
 * Contract for loading and reloading a control and for reporting whether loading is under way.
 */
namespace Velmeren.FormControl
{
    public interface ILoadable
    {
        bool IsLoading { get; }

        void LoadControl();

        void ReLoadControl();
    }
}
