/// <summary>
/// Plain enums for license-check results, in-app product kinds, camera capture size, a yes/no flag
/// whose Yes is 0 and No is 1, and permission state whose denied value is -1.
/// </summary>
public enum AN_LicenseRequestResult
{
	RESULT_LICENSED = 0,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN
}



public enum AN_InAppType
{
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}

public enum AN_Bool {
	Yes = 0,
	No = 1
}


public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
	
}
