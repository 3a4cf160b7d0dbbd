/*
 * Collects database updates per context type in a thread-safe map of bags. An unregistered type
 * yields an empty sequence, not null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MIMENIX.Database.EntityFramework.Migration {
	/// <summary>
	/// Keeps the registered database updates per context type.
	/// </summary>
	public class MigrationResolver : IMigrationResolver {
		private readonly ConcurrentDictionary<Type, ConcurrentBag<IDatabaseUpdate>> m_oMigrations = new ConcurrentDictionary<Type, ConcurrentBag<IDatabaseUpdate>>();

		public void AddMigration(Type p_oContextType, IDatabaseUpdate p_oUpdate) {
			// GetOrAdd creates the bag with a type's first update; a bag keeps no insertion order,
			// so updates come back in no set order.
			m_oMigrations.GetOrAdd(p_oContextType, t => new ConcurrentBag<IDatabaseUpdate>()).Add(p_oUpdate);
		}

		public IEnumerable<IDatabaseUpdate> GetMigrations(Type p_oContextType) {
			return m_oMigrations.TryGetValue(p_oContextType, out var oMigrations) ? oMigrations : new IDatabaseUpdate[0];
		}
	}
}
