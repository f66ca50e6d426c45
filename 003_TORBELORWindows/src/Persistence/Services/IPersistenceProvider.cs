namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Marks a persistence provider, the kind of service the <see cref="ServiceProvider"/> registers and resolves.
    /// </summary>
    public interface IPersistenceProvider
    {
    }
}
