/*
 * Declares the transaction contract over a Configuration (checkpoints, commit and rollback that
 * report success, nesting depth), plus a generic form whose Configuration property is typed as T.
 */
namespace Obrotro.WI.ConfigModel
{
    public interface ITransaction
    {
        Configuration Configuration { get; }

        void CreateCheckpoint();

        bool Commit();

        bool Rollback();

        int Depth { get; }
    }

    /// <summary>
    /// Typed counterpart; it extends the non-generic interface.
    /// </summary>
    public interface ITransaction<T> : ITransaction where T : Configuration
    {
        new T Configuration { get; }

        void CreateCheckpoint();

        bool Commit();

        bool Rollback();

        int Depth { get; }
    }
}
