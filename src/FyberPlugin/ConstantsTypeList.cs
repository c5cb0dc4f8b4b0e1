namespace FyberPlugin
{
/*
UserEthnicity
If the default user data control is to be used, the field EthnicId is
required to be set with one of the following values:

- UserEthnicity.asian
- UserEthnicity.black
- UserEthnicity.hispanic
- UserEthnicity.indian
- UserEthnicity.middle_eastern
- UserEthnicity.native_american
- UserEthnicity.pacific_islander
- UserEthnicity.white
- UserEthnicity.other
*/
public enum UserEthnicity {
/// <summary>
/// User ethnicity - asian
/// </summary>
asian,
	/// <summary>
	/// User ethnicity - black
	/// </summary>
	black,
	/// <summary>
	/// Hispanic user ethnicity 
	/// </summary>
	hispanic,
	/// <summary>
	/// Indian user ethnicity
	/// </summary>
	indian,
	/// <summary>
	/// Middle eastern user ethnicity 
	/// </summary>
	middle_eastern,
	/// <summary>
	/// Native american user ethnicity
	/// </summary>
	native_american,
	/// <summary>
	/// pacific islander user ethnicity
	/// </summary>
	pacific_islander,
	/// <summary>
	/// White user ethnicity
	/// </summary>
	white,
	/// <summary>
	/// other/ undefined user ethnicity
	/// </summary>
	other
}

/*
UserSexualOrientation
If the default user data control is to be used, the field SexualOrientationId is
required to be set with one of the following values:

- UserSexualOrientation.straight
- UserSexualOrientation.bisexual
- UserSexualOrientation.gay
- UserSexualOrientation.unknown
*/
public enum UserSexualOrientation {
/// <summary>
/// Straight user sexual orientation 
/// </summary>
straight,
	/// <summary>
	/// Bisexual user sexual orientation
	/// </summary>
	bisexual,
	/// <summary>
	/// gay user sexual orientation
	/// </summary>
	gay,
	/// <summary>
	/// Unknown user sexual orientation
	/// </summary>
	unknown
}


/* 
UserEducation
If the default user data control is to be used, the field EducationId is
required to be set with one of the following values:

- UserEducation.none
- UserEducation.high_school
- UserEducation.in_college
- UserEducation.some_college
- UserEducation.associates
- UserEducation.bachelors
- UserEducation.masters
- UserEducation.doctorate
- UserEducation.other
*/
public enum UserEducation {


/// <summary>
/// User education - other \n Means that the target user has completed education that isn't listed in the other values. 
/// </summary>
other,

	/// <summary>
	/// User education - none \n Means that no target's user education was completed. 
	/// </summary>
	none, 

	/// <summary>
	/// Means that the target user has completed High school 
	/// </summary>
	high_school, 

	/// <summary>
	/// Means that the target user has completed College 
	/// </summary>
	in_college, 

	/// <summary>
	/// Means that the target user has completed Some college 
	/// </summary>
	some_college, 
		
	/// <summary>
	/// Means that the target user has completed Assosicate 
	/// </summary>
	associates, 

	/// <summary>
	/// Means that the target user has completed Bachelor degree 
	/// </summary>
	bachelors, 

	/// <summary>
	/// Means that the target user has completed Master degree 
	/// </summary>
	masters, 

	/// <summary>
	/// Means that the target user has completed Doctorate degree 
	/// </summary>
	doctorate 

}



/*
UserMaritalStatus
If the default user data control is to be used, the field MaritalId is
required to be set with one of the following values:

- UserMaritalStatus.single
- UserMaritalStatus.relationship
- UserMaritalStatus.married
- UserMaritalStatus.divorced
- UserMaritalStatus.engaged
*/
public enum UserMaritalStatus {

/// <summary>
/// single user marital status 
/// </summary>
single,
	/// <summary>
	/// Relationship user marital status
	/// </summary>
	relationship,
	/// <summary>
	/// Married user marital status
	/// </summary>
	married,
	/// <summary>
	/// Divorced user marital status
	/// </summary>
	divorced,
	/// <summary>
	/// Engaged user marital status
	/// </summary>
	engaged
}	

/*
UserGender
If the default user data control is to be used, the field GenderId is
required to be set with one of the following values:

- UserGender.male
- UserGender.female
- UserGender.other
*/
public enum UserGender {

/// <summary>
/// male user gender 
/// </summary>
male,
	/// <summary>
	/// Female user gender
	/// </summary>
	female,
	/// <summary>
	/// Other user gender, that is, if the user is neither male nor female
	/// </summary>
	other
}

/*
UserConnection
If the default user data control is to be used, the field UserConnectionId is
required to be set with one of the following values:

- UserConnection.wifi
- UserConnection.three_g
*/
public enum UserConnection {
/// <summary>
/// Connection via wifi
/// </summary>
wifi,
	/// <summary>
	/// Connection via 3G
	/// </summary>
	three_g
}
}
