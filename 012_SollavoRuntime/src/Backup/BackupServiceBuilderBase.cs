/*
 * Gives concrete backup-service builders a shared base: a subclass supplies BuildService, and
 * Build stores what it returns in BackupService. Builder and ServiceConfiguration create defaults
 * on first read unless a subclass sets them first: a zip-based container builder, and a
 * configuration sized by MaxVersionCount.
 */
using System;
using Sollavo.Core.Identity;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.Zip;

namespace Sollavo.Runtime.Backup
{
	public abstract class BackupServiceBuilderBase<TDescriptor, TId> : IBackupServiceBuilder
		where TDescriptor : IDescriptor<TId>
		where TId : IComparable<TId>, IEquatable<TId>
	{
		private IContainerBuilder _builder;
		private IBackupServiceConfiguration _serviceConfiguration;

		protected abstract IBackupService<TDescriptor, TId> BuildService(string configuration);

		/// <summary>
		/// This is read only when the default configuration is first created, so an override must
		/// be in place before ServiceConfiguration is first read.
		/// </summary>
		protected virtual int MaxVersionCount
		{
			get { return 1; }
		}

		protected IContainerBuilder Builder
		{
			get { return _builder ?? (_builder = new ZipBasedContainerBuilder()); }
			set { _builder = value; }
		}

		protected IBackupServiceConfiguration ServiceConfiguration
		{
			get { return _serviceConfiguration ?? (_serviceConfiguration = new BackupServiceConfiguration(MaxVersionCount)); }
			set { _serviceConfiguration = value; }
		}

		public IBackupService<TDescriptor, TId> BackupService { get; private set; }

		/// <summary>
		/// BackupService stays null until this runs, and each call replaces it with a new service.
		/// </summary>
		public void Build(string configuration)
		{
			BackupService = BuildService(configuration);
		}
	}
}
