namespace Obrotro.WI.ConfigModel
{
	using System;
	using System.Collections.Generic;
	//
	// Generic transaction class - this class presents an implementation
	// of a strict transaction mechanism using checkpoints, and provides
	// for legal alterations of a site configuration class throughout
	// the transaction.
	//
	// Transactions may be recursive, i.e. one transaction may be nested
	// within another, and roll back on its own or the parent.
	//
	/// <summary>
	/// The Transaction class provides a simple checkpointing facility
	/// that enables turning pending changes into base changes, or
	/// rolling pending changes back.
	///
	/// The generalised form of this class allows functionality of this
	/// class for any Configuration subclass, including MPSConfiguration
	/// and PNAConfiguration.
	///
	/// The Transaction functions checkpoint and commit/rollback
	/// are provided.  The intention is that:
	/// - A checkpoint is created
	/// - Any changes are made to the site configuration/settings
	///   using the Configuration.Configuration property
	/// - *Either* a checkpoint is committed, making the changes part
	///   of the base configuration, *or* the configuration is rolled
	///   back to its previous state.
	/// Checkpoints may be nested, subject to commit/rollback being called
	/// for each checkpoint.  Committing a nested checkpoint makes the changes
	/// pending in the parent transaction.  Rolling back a nested checkpoint
	/// undoes the changes made in the nested transaction, and restores the
	/// configuration to the state it was in when the checkpoint was created.
	///
	/// The class Configuration.Configuration accessor may be used to alter
	/// and examine the configuration within a transaction; the interface
	/// is legally applied whilst within a checkpoint.
	///
	/// The interface strictly enforces some legality constraints.  The constraints are:
	/// - A checkpoint *must* be committed or rolled back, since otherwise the
	///   changes made *are not recorded* in the base configuration.
	/// - When committing the last checkpoint, the changes made are
	///   imported into the base configuration.
	///</summary>
	public class Transaction<T> : ITransaction<T>, ITransaction where T : Configuration
	{
		/// <summary>
		/// Creates a new transaction wrapping a specified site configuration.
		/// </summary>
		/// <param name="configuration">The site configuration to wrap</param>
		public Transaction(T configuration)
		{
			// Insert base configuration into queue
			stack = new Stack<T>();
			// The base configuration stays at the bottom of the stack, and Rollback never pops it.
			stack.Push(configuration);
		}

		// Implementation of ITransaction
		public T Configuration {
			get {
				// Always the newest checkpoint, or the base configuration when there is none.
				return (stack.Peek());
			}
		}

		/// <summary>
		/// Creates a new checkpoint within the transaction.
		/// </summary>
		public virtual void CreateCheckpoint()
		{
			// Clone the current configuration and
			// insert a copy at the top of the stack, to act
			// as a checkpoint

            stack.Push((T)ConfigurationFactory.Clone(Configuration));
		}

		/// <summary>
		/// Commits the current checkpoint.  If it is the last checkpoint, its
		/// configuration is exported and imported into the base configuration;
		/// otherwise it replaces the configuration of the parent checkpoint.
		/// </summary>
		/// <returns>True - the changes were imported into the base configuration,
		/// False - commit was over a nested transaction inside the root transaction.</returns>
		public virtual bool Commit()
		{
			// Take the transaction off the top.
			bool result = false;
			// With no checkpoint, this pops the base configuration and the next Peek throws, so
			// Commit must follow CreateCheckpoint.
			T config = stack.Pop();
			// Only the base is left, so this was the outermost checkpoint: its state goes into the
			// base by export and import, which keeps the caller's object reference.
			if (stack.Count == 1)
			{
				// Get the settings and configuration to a string,
				// and then re-create the configuration directly
				// to prevent a duplicate configuration.

                string blob;
                config.ExportConfiguration(out blob);

				// Configuration now peeks the base, because the checkpoint was popped above.
				T targetConfig = Configuration;
				targetConfig.ImportConfiguration(blob);
				result = true;
			}
			else
			{
				// Within a nested transaction, lose the parent's configuration
				// object and store the new one in its place.
				stack.Pop();
				// The nested copy replaces its parent, so those changes stay pending at the
				// parent's depth.
				stack.Push(config);
			}
			return (result);
		}


		/// <summary>
		/// Rolls back the current checkpoint, discarding its changes.  If there
		/// is no checkpoint, then an exception is raised.
		/// </summary>
		/// <returns>True - the base configuration of the site is now current,
		/// False - rollback was over a nested transaction - the site configuration
		/// is the state *before* this transaction was created.</returns>
		///  <exception cref="System.InvalidOperationException">Thrown if rolling back a transaction with no parent.</exception>
		public virtual bool Rollback()
		{
			// Discard the most recent checkpoint; the base configuration
			// always stays on the stack.
			if (stack.Count == 1)
			{
				// Rolling back with no checkpoint would remove the base configuration, so it
				// throws.
				throw new InvalidOperationException("Transaction invalid: Base configuration cannot be rolled back.");
			}
			stack.Pop();
			// Returns true when the base is current again.
			return (stack.Count == 1);
		}

		// Implementation of ITransaction
		Configuration ITransaction.Configuration {
			get {
				return this.Configuration;
			}
		}
		public int Depth
		{
			get
			{
				// Counts checkpoints only; it is 0 when just the base configuration is on the
				// stack.
				return stack.Count - 1;
			}
		}

		// Store the original site configuration set.
		private Stack<T> stack;
	}

	/// <summary>
	/// Non-generic form for callers that work with the Configuration base type.
	/// </summary>
	public class Transaction : Transaction<Configuration>
	{
		public Transaction(Configuration configuration) : base(configuration) { }
	}
}
