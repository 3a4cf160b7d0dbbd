/*
 * Configures Entity Framework 6 for SQLite. The constructor registers the provider factories and
 * services and adds two resolvers: one maps connections to provider factories, and the other
 * answers initializer requests from a static per-type table. Initializers and updates are
 * registered through static methods, so they apply to every instance of this configuration and can
 * be set before any context runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Linq;
using MIMENIX.Database.EntityFramework.Migration;

namespace MIMENIX.Database.EntityFramework.SQLite {
	/// <summary>
	/// The EF6 configuration of every <see cref="ContextBase"/>: the SQLite provider, the database
	/// initializer registered per context type (none for a context type without one) and the
	/// database updates registered per context type.
	/// </summary>
	public class SQLiteConfiguration : DbConfiguration {
		private static readonly ConcurrentDictionary<Type, object> msro_oInitializers = new ConcurrentDictionary<Type, object>();

		public SQLiteConfiguration() {
			SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
			SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
			SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
			SetProviderFactoryResolver(new ProviderFactoryResolver());
			AddDependencyResolver(new InitializerResolver());
		}

		public static IMigrationResolver MigrationResolver { get; } = new MigrationResolver();

		public static void SetInitializer(Type p_oContextType, object p_oInitializer) {
			// Indexer assignment replaces any initializer already registered for the same type.
			msro_oInitializers[p_oContextType] = p_oInitializer;
		}

		public static void AddMigration(Type p_oContextType, IDatabaseUpdate p_oUpdate) {
			MigrationResolver.AddMigration(p_oContextType, p_oUpdate);
		}

		private class ProviderFactoryResolver : IDbProviderFactoryResolver {
			public DbProviderFactory ResolveProviderFactory(DbConnection p_oConnection) {
				if (p_oConnection is SQLiteConnection) {
					return SQLiteFactory.Instance;
				}

				// An EntityConnection gets the EF factory; any other connection falls back to the
				// factory the framework finds for it.
				return p_oConnection is EntityConnection ? EntityProviderFactory.Instance : DbProviderFactories.GetFactory(p_oConnection);
			}
		}

		private class InitializerResolver : IDbDependencyResolver {
			public object GetService(Type p_oType, object p_oKey) {
				// Answers only IDatabaseInitializer<T> requests; returning null leaves every other
				// service to EF's other resolvers.
				if (!p_oType.IsGenericType || p_oType.GetGenericTypeDefinition() != typeof(IDatabaseInitializer<>)) {
					return null;
				}

				Type oContextType = p_oType.GetGenericArguments()[0];
				if (msro_oInitializers.TryGetValue(oContextType, out object oInitializer)) {
					return oInitializer;
				}

				// A ContextBase type with no registered initializer gets NullDatabaseInitializer,
				// so EF does no database initialization for it. Types that do not derive from
				// ContextBase get null.
				return typeof(ContextBase).IsAssignableFrom(oContextType) ? Activator.CreateInstance(typeof(NullDatabaseInitializer<>).MakeGenericType(oContextType)) : null;
			}

			public IEnumerable<object> GetServices(Type p_oType, object p_oKey) {
				object oService = GetService(p_oType, p_oKey);
				// Wraps the single answer so that a query for all services sees either zero
				// services or one.
				return oService == null ? Enumerable.Empty<object>() : new[] { oService };
			}
		}
	}
}
