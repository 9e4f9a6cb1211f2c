namespace RENVATEC.Spa
{
    /// <summary>
    /// Provides access to the application container.
    /// Reference example http://msdn.microsoft.com/en-us/library/dn178463(v=pandp.30).aspx
    /// </summary>
    public interface IContainerAccessor
    {
        global::Unity.IUnityContainer Container { get; }
    }
}
