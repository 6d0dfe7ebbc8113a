/*
 * Holds the user's choice of how many app instances may run. It is read once from a current-user
 * registry value when the object is built, and each set stores it in memory and writes it back to
 * that value.
 */
using System;
using WPFSharedFiles.Registry;
using EditionConstantsCS;

namespace WPFSharedFiles.SingleInstance
{
	public class AllowedInstancesManager : IAllowedInstancesManager
	{
		private readonly IRegistryManager _registryManager;
		private const string _allowedInstancesKey = "AllowInstances";
		private AllowedInstances _allowedInstances;

		public AllowedInstancesManager(IRegistryManager registryManager)
		{
			_registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));

			// The TryParse result is ignored, so text that fails to parse leaves the field at the
			// enum's default value.
			Enum.TryParse(
				_registryManager.ReadCurrentUserKey(
					RegistryKeyPathProvider.CamtasiaRegistryKeyPath, 
					_allowedInstancesKey, 
					AllowedInstances.OnlySingleInstance.ToString()), 
				out _allowedInstances);
		}

		public AllowedInstances AllowedInstancesChoice
		{
			get => _allowedInstances;

			set
			{
				_allowedInstances = value;
				_registryManager.WriteCurrentUserKey(RegistryKeyPathProvider.CamtasiaRegistryKeyPath, _allowedInstancesKey, _allowedInstances.ToString());
			}
		}
	}
}
