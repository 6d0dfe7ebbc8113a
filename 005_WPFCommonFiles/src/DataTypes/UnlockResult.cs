namespace WPFCommonFiles.DataTypes {
	/// <summary>System  
	/// Result codes from registration key unlock attempts (number was copied from old Camtasia 9). 
	/// </summary>
	public enum UnlockResult {
		/// <summary>Not Registered </summary>
		NotRegistered = 0,
		/// <summary>Invalid Registration </summary>
		InvalidRegistration = 1,
		/// <summary>Registered but NOT Activated. 30 Day grace period has not started. </summary>
		RegisteredNotActivated = 2,
		/// <summary>Registered but there is a Invalid Activation key? </summary>
		RegisteredInvalidActivation = 3,
		/// <summary>Activated </summary>
		Activated = 4
	}
}
