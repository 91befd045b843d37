namespace Obrotro.WI.ConfigModel
{
    /// <summary>
    /// Non-generic form of a checkpointed transaction; Depth counts the checkpoints that are still
    /// open.
    /// </summary>
    public interface ITransaction
    {
        Configuration Configuration { get; }

        void CreateCheckpoint();

        bool Commit();

        bool Rollback();

        int Depth { get; }
    }

    /// <summary>
    /// Typed counterpart, and it does not extend the non-generic interface.
    /// </summary>
    public interface ITransaction<T> where T : Configuration
    {
        T Configuration { get; }

        void CreateCheckpoint();

        bool Commit();

        bool Rollback();

        int Depth { get; }
    }
}
