/// <summary>
/// Enumeration of twelve effect types, from Vulcan to LaserImpulse.
/// </summary>
public enum F3DFXType {
	Vulcan,
	SoloGun,
	Sniper,
	ShotGun,
	Seeker,
	RailGun,
	PlasmaGun,
	PlasmaBeam,
	PlasmaBeamHeavy,
	LightningGun,
	FlameRed,
	LaserImpulse
}
