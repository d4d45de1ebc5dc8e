/*
 * Holds backup-service settings and keeps one rule across its two setters: MaxVersionCount may
 * exceed 1 only while UseVersionedId is true, and either setter throws if a change would break
 * that rule.
 */
using System;

namespace Sollavo.Runtime.Backup
{
	public class BackupServiceConfiguration : IBackupServiceConfiguration
	{
		private int _maxVersionCount;
		private bool _useVersionedId;

		public BackupServiceConfiguration(int maxVersionCount)
		{
			// This must come before MaxVersionCount because the flag starts false, and a count
			// above 1 would otherwise throw.
			UseVersionedId = true;
			MaxVersionCount = maxVersionCount;
			DefaultRestoreAction = ServiceAction.RestoreCancel;
		}

		public int MaxVersionCount
		{
			get { return _maxVersionCount; }
			set
			{
				if (!UseVersionedId && value > 1)
				{
					throw new ArgumentOutOfRangeException("MaxVersionCount cannont be greater than 1 if UseVersionedId is set to false.");
				}

				_maxVersionCount = value;
			}
		}

		public ServiceAction DefaultRestoreAction { get; set; }

		public bool UseVersionedId
		{
			get { return _useVersionedId; }
			set
			{
				if (MaxVersionCount > 1 && !value)
				{
					throw new ArgumentOutOfRangeException("UseVersionedId cannont be set to false because MaxVersionCount is greater than 1.");
				}

				_useVersionedId = value;
			}
		}
	}
}
