namespace Velmeren.FormControl.Perpetuation
{
    /// <summary>
    /// Marks a form whose IPerpetuationSupport controls save their settings on closing and restore
    /// them on loading.
    /// </summary>
    public interface IPerpetuationSupportForm
    {
    }
}
