using System;

namespace Belrivel
{
	/// <summary>
	/// default values in Marilou Commons
	/// </summary>
	public class DefaultValues
	{
		/// <summary>max rotational speed for a servo motor.</summary>
		public static double ServoRotationalSpeedMax;

		/// <summary>min rotational speed for a servo motor</summary>
		public static double ServoRotationalSpeedMin;

		/// <summary>default rotational speed for a servo motor. Used for designing a new project.</summary>
		public static double ServoRotationalSpeedDefault;

		/// <summary>maximum of decimal places to display for ServoRotationalSpeed</summary>
		public static int ServoRotationalSpeedDecimalPlaces;

		/// <summary>minimum PositionInDegree for a servo motor</summary>
		public static int ServoPositionIndexMin;

		/// <summary>maximum PositionInDegree for a servo motor</summary>
		public static int ServoPositionIndexMax;


		/// <summary>minimum rotational speed for a motor</summary>
		public static double MotorRotationalSpeedRPMMin;

		/// <summary>maximum rotational speed for a motor</summary>
		public static double MotorRotationalSpeedRPMMax;

		/// <summary>maximum of decimal places to display for MotorRotationalSpeed</summary>
		public static int MotorRotationalSpeedRPMDecimalPlaces;


		/// <summary>minimum reduction for a motor</summary>
		public static double MotorReductionMin;

		/// <summary>maximum reduction for a motor</summary>
		public static double MotorReductionMax;

		/// <summary>increment for the reduction for a motor</summary>
		public static double MotorReductionIncrement;

		/// <summary>maximum of decimal places to display for the reduction for a motor</summary>
		public static int MotorReductionDecimalPlaces;


		/// <summary>minimum value for the EMF Constant a motor</summary>
		public static double MotorODOMin;

		/// <summary>maximum value for the EMF Constant a motor</summary>
		public static double MotorODOMax;

		/// <summary>increment for the EMF Constant for a motor</summary>
		public static double MotorODOIncrement;

		/// <summary>maximum of decimal places to display for the EMF Constant for a motor</summary>
		public static int MotorODODecimalPlaces;


		/// <summary>minimum value for the Max. Torque for a motor</summary>
		public static double MotorTorqueMin;

		/// <summary>maximum value for the Max. Torque for a motor</summary>
		public static double MotorTorqueMax;

		/// <summary>increment for the Max. Torque for a motor</summary>
		public static double MotorTorqueIncrement;

		/// <summary>maximum of decimal places to display for the Max. Torque for a motor</summary>
		public static int MotorTorqueDecimalPlaces;


		/// <summary>max torque value for a servo motor.</summary>
		public static double ServoTorqueMax;

		/// <summary>min torque value for a servo motor.</summary>
		public static double ServoTorqueMin;

		/// <summary>default torque value for a servo motor.</summary>
		public static double ServoTorqueDefault;

		/// <summary>maximum of decimal places to display for ServoTorque</summary>
		public static int ServoTorqueDecimalPlaces;


		/// <summary>Child Cylinder maximal force in Newton</summary>
		public static double CylinderForceMax;

		/// <summary>Child Cylinder minimal force in Newton</summary>
		public static double CylinderForceMin;

		/// <summary>Child Cylinder default force in Newton</summary>
		public static double CylinderForceDefault;

		/// <summary>maximum of decimal places to display for CylinderForce</summary>
		public static int CylinderForceDecimalPlaces;

		/// <summary>Child Cylinder maximal speed in meters/second</summary>
		public static double CylinderSpeedMax;

		/// <summary>Child Cylinder minimal speed in meters/second</summary>
		public static double CylinderSpeedMin;

		/// <summary>maximum of decimal places to display for CylinderSpeed</summary>
		public static int CylinderSpeedDecimalPlaces;

		/// <summary>
		/// default number of passes used by world for solving collisions
		/// </summary>
		public static int WorldDefaultIterations;

		/// <summary>
		/// default value for ERP, used by world for solving collisions
		/// </summary>
		public static double WorldDefaultERP;

		/// <summary>
		/// default value for CFM, used by world for solving collisions
		/// </summary>
		public static double WorldDefaultCFM;

		/// <summary>
		/// This field has no summary. It is set only in the static constructor below, alongside ERP
		/// and CFM.
		/// </summary>
		public static double WorldDefaultContactsurfaceLayer;

		/// <summary>
		/// Every member is static, so an instance carries no state of its own.
		/// </summary>
		public DefaultValues()
		{
		}

		/// <summary>
		/// class constructor
		/// </summary>
		static DefaultValues()
		{
			// The static constructor runs once, before the first access to any member of the
			// class. The fields are public, static and not read-only, so any later assignment
			// elsewhere changes the value for every caller in the process.
			DefaultValues.WorldDefaultIterations = 20;
			// The decimal places set how many digits are displayed. Each count should be able to
			// show its matching increment: reduction steps of 0.001 need 3 places, and ODO and
			// torque steps of 0.01 fit within 3 places.
			DefaultValues.CylinderSpeedDecimalPlaces = 3;
			DefaultValues.CylinderForceDecimalPlaces = 2;
			DefaultValues.ServoTorqueDecimalPlaces = 3;
			DefaultValues.MotorTorqueDecimalPlaces = 3;
			DefaultValues.MotorODODecimalPlaces = 3;
			DefaultValues.MotorReductionDecimalPlaces = 3;
			DefaultValues.MotorRotationalSpeedRPMDecimalPlaces = 2;
			// The position index range is symmetric, -65535 to 65535. Both bounds are whole
			// numbers because the fields are int.
			DefaultValues.ServoPositionIndexMax = 65535;
			DefaultValues.ServoPositionIndexMin = -65535;
			// Two decimal places are enough to display the minimum servo speed of 0.01 degrees per
			// second.
			DefaultValues.ServoRotationalSpeedDecimalPlaces = 2;

			//max speed in degrees per second
			DefaultValues.ServoRotationalSpeedMax = 18000;

			//min speed in degrees per second
			DefaultValues.ServoRotationalSpeedMin = 1E-02;

			//default speed in degrees per second
			DefaultValues.ServoRotationalSpeedDefault = 360;

			//min speed in revolutions per minut
			DefaultValues.MotorRotationalSpeedRPMMin = 1E-02;

			//max speed in revolutions per minut
			DefaultValues.MotorRotationalSpeedRPMMax = 10000;

			//min reduction
			DefaultValues.MotorReductionMin = 1E-03;

			//max reduction
			DefaultValues.MotorReductionMax = 10000;

			//step for the reduction
			DefaultValues.MotorReductionIncrement = 1E-03;


			//min ODO in Volt/Radian/Sec
			DefaultValues.MotorODOMin = 1;

			//max ODO in Volt/Radian/Sec
			DefaultValues.MotorODOMax = 10000;

			//step for the ODO
			DefaultValues.MotorODOIncrement = 1E-02;

			//min torque in Newton.Meter
			DefaultValues.MotorTorqueMin = 1E-03;

			//max torque in Newton.Meter
			DefaultValues.MotorTorqueMax = 10000;

			//step for the torque
			DefaultValues.MotorTorqueIncrement = 1E-02;

			//max torque in Newton.Meter
			DefaultValues.ServoTorqueMax = 2048;

			//min torque in Newton.Meter
			DefaultValues.ServoTorqueMin = 1E-03;

			//default torque in Newton.Meter
			DefaultValues.ServoTorqueDefault = 1;


			//max force in Newton
			DefaultValues.CylinderForceMax = 10000;

			//min force in Newton
			DefaultValues.CylinderForceMin = 0;

			//default force in Newton
			DefaultValues.CylinderForceDefault = 10;

			//max speed
			DefaultValues.CylinderSpeedMax = 10;

			//min speed
			DefaultValues.CylinderSpeedMin = 0;
			// ERP is the fraction of joint or contact error corrected in each step, so 0.6
			// corrects 60 percent. Values near 1 correct faster but can make the simulation
			// jitter.
			DefaultValues.WorldDefaultERP = 0.6;
			// CFM softens constraints. A small positive value such as 0.0001 keeps the solver
			// stable while keeping contacts close to rigid.
			DefaultValues.WorldDefaultCFM = 1E-04;
			// This is the contact surface layer depth, in the same length unit as the world.
			// Bodies may sink this far into each other before the contact pushes back, which
			// reduces jitter from resting contacts.
			DefaultValues.WorldDefaultContactsurfaceLayer = 1E-03;
		}
	}
}

namespace Belrivel.CommonsManaged
{
	/// <summary>
	/// description of the version
	/// </summary>
	public class Version
	{
		/// <summary>version string</summary>
		public string VersionString;

		/// <summary>Commercial name of the Application.</summary>
		public string CommercialName;

		/// <summary>version major number</summary>
		public int MajorVersion;

		/// <summary>version middle number</summary>
		public int MiddleVersion;

		/// <summary>version minor number</summary>
		public int MinorVersion;

		/// <summary>True for a version limited in time</summary>
		public bool TimeLimited;

		/// <summary>Datetime for limited time version</summary>
		public DateTime LimitedTime;

		/// <summary>TRUE for a beta version</summary>
		public bool Beta;

		/// <summary>TRUE for Urbi Buil-in application</summary>
		public bool Urbi;

		/// <summary>Specifies a text for the build number or the time build.</summary>
		public string BuildText;

		/// <summary>True if InstallerVersion is installed.</summary>
		public bool InstallerVersion;


		/// <summary>
		/// Create a version string from the major, middle and minor numbers.
		/// </summary>
		public Version()
		{
			// Every new instance gets the same fixed numbers. The version is not read from the
			// assembly.
			MajorVersion = 2;
			MiddleVersion = 9;
			MinorVersion = 6;
			Beta = false;
			BuildText = "Build L21-2 (December, 1, 2007)";
			TimeLimited = false;
			// LimitedTime is the construction moment. Because TimeLimited is set to false just
			// above, this value is not presented as an expiry here.
			DateTime t = DateTime.Now;
			LimitedTime = t;
			int n = MinorVersion;
			int n2 = MiddleVersion;
			int n3 = MajorVersion;
			// This builds "major.middle.minor". With the values set above it reads "2.9.6". It is
			// computed once here, so changing the number fields afterwards does not update this
			// string.
			VersionString = (((n3.ToString() + ".") + n2.ToString()) + ".") + n.ToString();
			CommercialName = "Marilou Robotics Studio 2008";
			// Both flags are constant true for every instance built by this constructor.
			InstallerVersion = true;
			Urbi = true;
		}
	}

	/// <summary>
	/// onlly static methods for tools
	/// </summary>
	public class Tools
	{
		/// <summary>
		/// check the class of an object.
		/// </summary>
		/// <param name="Tested">class of the tested object.</param>
		/// <param name="Required">class of the tested object.</param>
		/// <returns>
		/// True if the Tested object has the required class
		/// </returns>
		public static bool IsAcceptableActiveEntityClass(uint Tested, uint Required)
		{
			// Only bits present in both values count. A composite Required such as EmitterReceiver
			// (0x01000006) accepts Emitter (0x01000002) through the shared bit 0x2, but
			// Compatibility (0x01000008) shares only the root bit and is refused. With Required
			// All, an entity whose low 16 bits are zero, such as Body (0x00040000), is refused,
			// because All has subclass bits and none are shared.
			uint result = Tested & Required;
			// The upper 16 bits of a class value hold the root class flags and the lower 16 bits
			// hold the subclass flags within that root. The test first requires at least one
			// shared root bit. Then, if Required names no subclass, any entity of that root
			// passes. Otherwise at least one subclass bit must be shared. For example, Tested
			// CoreDeviceServoMotor (0x00080002) against Required CoreDevice (0x00080000) gives
			// result 0x00080000: the root matches and Required has no subclass bits, so the answer
			// is true. Against Required CoreDeviceMotor (0x00080001), result has no low bits while
			// Required does, so the answer is false. Tested None (0) is always rejected, whatever
			// is required.
			return (result & 0xffff0000u) != 0u && ((Required & 65535u) == 0u || (result & 65535u) != 0u);
		}

		/// <summary>
		/// Give the startup settings of the WindowState flags.
		/// </summary>
		/// <param name="st">encoded windows states.</param>
		/// <returns>The startup settings of the WindowState flags.</returns>
		public static WindowState GetWindowStateStartupState(WindowState st)
		{
			// The cast of -256 gives the mask 0xFFFFFF00, which keeps every bit above the low
			// byte. That covers StartupDefault, StartupRemember and StartupApplyWindowState, and
			// drops the Show flags. For example, StartupRemember | ShowMaximized (0x201) gives
			// 0x200. Any new startup flag must stay above 0xFF to be returned here.
			return st & (WindowState)(-256);
		}

		/// <summary>
		/// Give the show window settings of the WindowState flags.
		/// </summary>
		/// <param name="st">encoded windows states.</param>
		/// <returns>The show window settings of the WindowState flags.</returns>
		public static WindowState GetWindowStateShowState(WindowState st)
		{
			// The low byte holds the Show flags, complementing the startup mask above, so the two
			// helpers split a value with no overlap. For example, 0x201 gives ShowMaximized
			// (0x001). Any new show flag must stay within 0xFF.
			return st & (WindowState)0x000000ff;
		}
	}

	/// <summary>
	/// Class of Active entities
	/// </summary>
	public enum ActiveEntityClasses : uint
	{
		/// <summary>An entity with no class.</summary>
		None = 0x00000000,

		/// <summary>
		/// Emitter or receiver active entity
		/// </summary>
		EmitterReceiver = 0x01000006,

		/// <summary>
		/// gyro and emmitter devices
		/// </summary>
		Compatibility = 0x01000008,

		/// <summary>
		/// Receiver active entity
		/// </summary>
		Receiver = 0x01000004,

		/// <summary>
		/// Emitter active entity
		/// </summary>
		Emitter = 0x01000002,

		/// <summary>
		/// emmiters and receiver devices
		/// </summary>
		GyroAndAccel = 0x01000001,

		/// <summary>
		/// Devices from plugin
		/// </summary>
		FromPluginDevice = 0x01000000,

		/// <summary>
		/// Active entities of class joint axes
		/// </summary>
		JointAxis = 0x00800001,

		/// <summary>
		/// Active entities of class light
		/// </summary>
		Light = 0x00100002,

		/// <summary>
		/// Active entities of class viewpoint
		/// </summary>
		Viewpoint = 0x00100001,

		/// <summary>
		/// Active entities of class render
		/// </summary>
		Render = 0x00100000,

		/// <summary>Class of the Actuating Cylinder devices</summary>
		CoreDeviceActuatingCylinder = 0x00080100,

		/// <summary>Class of the Air Pressure Sensor devices</summary>
		CoreDeviceAirPressure = 0x00080080,

		/// <summary>
		/// Class of the Surface Motion Devices
		/// </summary>
		CoreDeviceSurfaceMotion = 0x00080040,

		/// <summary>Class of the ImageSource Sensor devices</summary>
		CoreDeviceImageSource = 0x00080020,

		/// <summary>Class of the Virtual devices</summary>
		CoreDeviceVirtual = 0x00080010,

		/// <summary>Class of the Contact Sensor devices</summary>
		CoreDeviceContact = 0x00080008,

		/// <summary>
		/// Class of the Ray Distance Sensors Devices
		/// </summary>
		CoreDeviceRayDistance = 0x00080004,

		/// <summary>Class of the Servo Motor devices</summary>
		CoreDeviceServoMotor = 0x00080002,

		/// <summary>Class of the Motor devices</summary>
		CoreDeviceMotor = 0x00080001,

		/// <summary>Class of the core devices</summary>
		CoreDevice = 0x00080000,

		/// <summary>
		/// Active entities of class joint universal
		/// </summary>
		JointUniversal = 0x00020020,

		/// <summary>
		/// Active entities of class joint slider
		/// </summary>
		JointSlider = 0x00020010,

		/// <summary>
		/// Active entities of class joint fixed
		/// </summary>
		JointFixed = 0x00020008,

		/// <summary>
		/// Active entities of class joint hinge2
		/// </summary>
		JointHinge2 = 0x00020004,

		/// <summary>
		/// Active entities of class joint hinge
		/// </summary>
		JointHinge = 0x00020002,

		/// <summary>
		/// Active entities of class joint ball
		/// </summary>
		JointBall = 0x00020001,

		/// <summary>
		/// Active entities of class joint
		/// </summary>
		Joint = 0x00020000,

		/// <summary>
		/// Active entities of class body
		/// </summary>
		Body = 0x00040000,

		/// <summary>
		/// Active entities of class geom hightfield
		/// </summary>
		HeightField = 0x00010080,

		/// <summary>
		/// Active entities of class geom trimesh
		/// </summary>
		TriMesh = 0x00010040,

		/// <summary>
		/// Active entities of class geom ray sensor
		/// </summary>
		Ray = 0x00010020,

		/// <summary>
		/// Active entities of class geom plain
		/// </summary>
		Plane = 0x00010010,

		/// <summary>
		/// Active entities of class geom capsule
		/// </summary>
		Capsule = 0x00010008,

		/// <summary>
		/// Active entities of class geom cylinder
		/// </summary>
		Cylinder = 0x00010004,

		/// <summary>
		/// Active entities of class geom sphere
		/// </summary>
		Sphere = 0x00010002,

		/// <summary>
		/// Active entities of class geom box
		/// </summary>
		Box = 0x00010001,

		/// <summary>
		/// Active entities of class geometries
		/// </summary>
		PhysicsGeoms = 0x00010000,

		/// <summary>
		/// Active entities of class PhX
		/// </summary>
		Phx = 0x00200002,

		/// <summary>
		/// Active entities of class world
		/// </summary>
		World = 0x00200001,
		/*Accessor used for the root class of the devices from plugins related flags.*/
		_FromPluginDevice = 0x01000000,
		/*Accessor used for the root class of the flags of axis class*/
		_Axis = 0x00800000,
		/*Accessor used for the root class of the flags of zone class*/
		_Zone = 0x00400000,
		/*Accessor used for the root class of the flags of container class*/
		_Container = 0x00200000,
		/*Accessor used for the root class of the flags of active entity graphic representation class*/
		_Render = 0x00100000,
		/*Accessor used for the root class of the flags of the core devices from IAK*/
		_CoreDevice = 0x00080000,
		/*Accessor used for the root class of the flags of body of PhX class*/
		_Body = 0x00040000,
		/*Accessor used for the root class of the flags of joints of PhX class*/
		_Joint = 0x00020000,
		/*Accessor used for the root class of the geometries of PhX class*/
		_PhysicsGeoms = 0x00010000,
		/*Accessor used for the root class of flags of active entity classes*/
		_ClassesBase = 0x00010000,
		/*Accessor for all flags of active entity classes*/
		All = 0xffffffff,
		/// <summary>
		/// Zone carries the _Zone root bit 0x00400000 plus subclass bit 0x1, so the class check
		/// above treats it like the other rooted subclasses. Its place after All does not matter,
		/// since every member has an explicit value.
		/// </summary>
		Zone = 0x00400001,
		/* The names that the Moda clients read the same classes under. Device is a filter for
		   the core devices and the devices from plugins. */
		Unknown = None,
		Device = CoreDevice | FromPluginDevice,
		DeviceActuatingCylinder = CoreDeviceActuatingCylinder,
		DeviceAirPressure = CoreDeviceAirPressure,
		DeviceContact = CoreDeviceContact,
		DeviceSurfaceMotion = CoreDeviceSurfaceMotion,
		DeviceVisionSensor = CoreDeviceImageSource,
		DeviceJoint = CoreDeviceMotor,
		DeviceJointServo = CoreDeviceServoMotor,
		DeviceDistanceSensor = CoreDeviceRayDistance,
		DeviceAccelGyro = GyroAndAccel,
		DeviceRotationalAccelGyro = GyroAndAccel,
		DeviceEmitterReceiver = EmitterReceiver
	}

	/// <summary>
	/// Segments for an axis graphic representation.
	/// </summary>
	public enum AxisSegments
	{
		/// <summary>
		/// Display the negative part of the Z axis.
		/// </summary>
		NZ = 0x00000104,

		/// <summary>
		/// Display the negative part of the Y axis.
		/// </summary>
		NY = 0x00000102,

		/// <summary>
		/// Display the negative part of the X axis.
		/// </summary>
		NX = 0x00000101,

		/// <summary>
		/// Display the negative part of an axis.
		/// </summary>
		Negative = 0x00000100,

		/// <summary>Display the Z axis part.</summary>
		Z = 0x00000004,

		/// <summary>Display the Y axis part.</summary>
		Y = 0x00000002,

		/// <summary>Display the X axis part.</summary>
		X = 0x00000001
	}

	/// <summary>
	/// This tells to a render context that a render block supports a render aspect.
	/// </summary>
	public enum BasicRenderAspects
	{
		/// <summary>
		/// Bump mapping pixel shader.
		/// </summary>
		Dot3Bump = 20,

		/// <summary>
		/// Use render/modulate4x texture stage state.
		/// </summary>
		Modulate4xDiffuteAndTexture = 12,

		/// <summary>
		/// Use render/modulate2x texture stage state.
		/// </summary>
		Modulate2xDiffuteAndTexture = 11,

		/// <summary>
		/// Use render/modulate texture stage state.
		/// </summary>
		ModulateDiffuteAndTexture = 10,

		/// <summary>
		/// Use texture aspect
		/// </summary>
		Texture = 0x00000002,

		/// <summary>
		/// Use material aspect
		/// </summary>
		MaterialOnly = 0x00000001
	}

	/// <summary>
	/// Constraints types
	/// </summary>
	public enum CylinderConstraints
	{
		/// <summary>
		/// Soft constraint when Kp&gt;0 and Kd&gt;0, on front of int he middle of the object. The middle axis is 1:0:0
		/// </summary>
		Soft = 0x00000002,

		/// <summary>
		/// Mechanical screw constraint, in the middle of the object, the axis is 0:0:1
		/// </summary>
		MechanicalScrew = 0x00000001
	}

	/// <summary>
	/// Define wich kind of admitted sources of communication for the data exchanges
	/// </summary>
	public enum DataExchangesSources
	{
		/// <summary>
		/// Source only admitted is TCP/IP communications.
		/// </summary>
		SourceTCPIP = 0x00000003,

		/// <summary>
		/// admitted source of communication is the virtual serial ports.
		/// </summary>
		SourceCreateVirtualSerialPort = 0x00000002,

		/// <summary>
		/// admitted source of communication is the serial ports.
		/// </summary>
		SourceSerialPort = 0x00000001
	}

	/// <summary>
	/// Devices state
	/// </summary>
	public enum DevicesStates
	{
		/// <summary>
		/// Specifiy an undefined state
		/// </summary>
		Undefined = 0x00000003,

		/// <summary>
		/// Specifies the AutoOn state
		/// </summary>
		AutoOn = 0x00000002,

		/// <summary>
		/// Specifies the Off state
		/// </summary>
		Off = 0x00000001,

		/// <summary>
		/// Specifies the On state
		/// </summary>
		On = 0x00000000,

		/// <summary>
		/// Specifies value to set the device as canceled
		/// </summary>
		StartupTypeCanceled = -1
	}

	/// <summary>
	/// Distance sensor types
	/// </summary>
	public enum DistanceSensorsTypes
	{
		/// <summary>
		/// Lazer sensor
		/// </summary>
		Lazer = 0x00000003,

		/// <summary>
		/// Ultrasonic sensor
		/// </summary>
		UltraSound = 0x00000002,

		/// <summary>
		/// Infrared sensor
		/// </summary>
		InfraRed = 0x00000001
	}

	/// <summary>
	/// filters for the access of data in an emitter receiver device
	/// </summary>
	public enum EmitterReceiverFilters
	{
		/// <summary>
		/// filter requires an Electromagnetic value
		/// </summary>
		Filter2ValueElectromagnetic = 0x000007d8,

		/// <summary>
		/// filter requires a Light value
		/// </summary>
		Filter2ValueLight = 0x000007d4,

		/// <summary>
		/// filter requires a Voltage value
		/// </summary>
		Filter2ValueVoltage = 0x000007d2,

		/// <summary>
		/// filter requires a Temperature value
		/// </summary>
		Filter2ValueTemperature = 0x000007d1,

		/// <summary>
		/// filter requires a support of natural Light data
		/// </summary>
		Filter2DataSupportLight = 0x000003f0,

		/// <summary>
		/// filter requires a support of Electric data
		/// </summary>
		Filter2DataSupportElectric = 0x000003ec,

		/// <summary>
		/// filter requires a support of Sound data
		/// </summary>
		Filter2DataSupportSound = 0x000003ea,

		/// <summary>
		/// filter requires a support of Radio data
		/// </summary>
		Filter2DataSupportRadio = 0x000003e9,

		/// <summary>
		/// filter requires a value of value1. Data values are stored in the value1 member of the emitter or receiver entity
		/// </summary>
		Filter1Value = 0x000007d0,

		/// <summary>
		/// filter requires data between both of two emitters or receiver entities. data are stored in the data1, data2, data1 and data2 members of the emitter or receiver entity from the 2 pair of emitters or receivers
		/// </summary>
		Filter1Data = 0x000003e8,

		/// <summary>
		/// filter not defined
		/// </summary>
		Filter2Unknow = 0x00000000,

		/// <summary>
		/// filter not defined
		/// </summary>
		Filter1Unknow = 0x00000000
	}

	/// <summary>
	/// emmiter or receivers norms
	/// </summary>
	public enum EmitterReceiverNorms
	{
		/// <summary>
		/// Norm Bluetooth
		/// </summary>
		_Bluetooth = 0x00000003,

		/// <summary>
		/// Norm Serial
		/// </summary>
		_Serial = 0x00000002,

		/// <summary>
		/// Norm802.11
		/// </summary>
		_80211 = 0x00000001,

		/// <summary>
		/// Undefined norm
		/// </summary>
		_UnknowEmitterReceiverNorm = 0x00000000
	}

	/// <summary>
	/// IAK entity locations
	/// </summary>
	public enum EntityLocations
	{
		/// <summary>
		/// After GearBox location
		/// </summary>
		AfterGearBox = 0x00000002,

		/// <summary>
		/// Before GearBox location
		/// </summary>
		BeforeGearBox = 0x00000001,

		/// <summary>
		/// Unknow location
		/// </summary>
		UnknowLocation = -1
	}

	/// <summary>
	/// render flags. Accessors for the materials components
	/// </summary>
	public enum Materials
	{
		/// <summary>
		/// Material diffuse + specular + emissive + ambient
		/// </summary>
		MaterialAll = (MaterialDiffuse | MaterialSpecular | MaterialEmissive | MaterialAmbient),

		/// <summary>
		/// Specular color
		/// </summary>
		MaterialSpecular = 0x00000008,

		/// <summary>
		/// Emissive color
		/// </summary>
		MaterialEmissive = 0x00000004,

		/// <summary>
		/// Diffuse color
		/// </summary>
		MaterialDiffuse = 0x00000002,

		/// <summary>
		/// Ambient color
		/// </summary>
		MaterialAmbient = 0x00000001
	}

	/// <summary>
	/// Object Styles flags
	/// </summary>
	public enum ObjectStyles
	{
		/// <summary>
		/// Object Category 1 + Object Category 2 +Object Category 3
		/// </summary>
		DefaultObjectStyle = AllCategory,

		/// <summary>
		/// Object Category 1 + Object Category 2 + Object Category 3
		/// </summary>
		AllCategory = (Category1 | Category2 | Category3),

		/// <summary>
		/// Viewpoints of local objects belong to category 3
		/// </summary>
		Category3 = 0x00000010,

		/// <summary>
		/// Local Objects belong to category 2
		/// </summary>
		Category2 = 0x00000008,

		/// <summary>
		/// Absolute objects belong to category 1
		/// </summary>
		Category1 = 0x00000004
	}

	/// <summary>
	/// Image files output formats
	/// </summary>
	public enum OutputFormats
	{
		/// <summary>
		/// specifies file output format of image files format.
		/// </summary>
		OutputJPG = 0x00000002,

		/// <summary>
		/// specifies file output format of image files format.
		/// </summary>
		OutputBMP = 0x00000001,

		/// <summary>
		/// specifies unknow file output format of image files format.
		/// </summary>
		OutputUnknowFormat = -1
	}

	/// <summary>
	/// Differents types of PhX
	/// </summary>
	public enum PHXTypes
	{
		/// <summary>All PHX flags</summary>
		PHXWorld = 0x00000004,

		/// <summary>Sub object taking part of the physical interactions</summary>
		SubObject = 0x00000003,

		/// <summary>Complete robotic devices</summary>
		CompleteRoboticPart = 0x00000002,

		/// <summary>Complete robot</summary>
		CompleteRobot = 0x00000001,

		/// <summary>All PHX flags</summary>
		AllPhxs = 0x00000000
	}

	/// <summary>
	/// Render options flags
	/// </summary>
	public enum RenderStates
	{
		/// <summary>
		/// AllCateges + DrawShadow + DrawFrame
		/// </summary>
		DefaultRenderState = 60,

		/// <summary>
		/// Object Category 1 + Object Category 2 +Object Category 3
		/// </summary>
		ObjectCategoryAll = (ObjectCategory1 | ObjectCategory2 | ObjectCategory3),

		/// <summary>
		/// Draw entity shadows
		/// </summary>
		Shadows = 0x00000040,

		/// <summary>
		/// Texture filtering
		/// </summary>
		TextureFiltering = 0x00000020,

		/// <summary>
		/// Viewpoints of local objects belong to category 3
		/// </summary>
		ObjectCategory3 = 0x00000010,

		/// <summary>
		/// Local Objects belong to category 2
		/// </summary>
		ObjectCategory2 = 0x00000008,

		/// <summary>
		/// Absolute objects belong to category 1
		/// </summary>
		ObjectCategory1 = 0x00000004,

		/// <summary>
		/// Render all objects with frame textures
		/// </summary>
		ForceTexturedFrame = 0x00000002,

		/// <summary>
		/// Render all active entities with wireframe
		/// </summary>
		ForceWireframe = 0x00000001
	}

	/// <summary>
	/// RequieredVariableTypes
	/// </summary>
	public enum RequieredVariableTypes
	{
		/// <summary>
		/// TCP port
		/// </summary>
		TCPPort = 0x00000001
	}

	/// <summary>
	/// Value's type of output sensors
	/// </summary>
	public enum SensorValueTypes
	{
		/// <summary>
		/// Ranges output throw optical fiber.
		/// </summary>
		Ranges = 0x00000003,

		/// <summary>
		/// YesNo Sensor
		/// </summary>
		YesNo = 0x00000002,

		/// <summary>
		/// Linear fuzzy output
		/// </summary>
		Linear = 0x00000001
	}

	/// <summary>
	/// Image file formats
	/// </summary>
	public enum SurfaceFormats
	{
		/// <summary>
		/// corresponds to D3DFMT_A8R8G8B8 image format.
		/// </summary>
		B8G8R8 = 0x00000005,

		/// <summary>
		/// specifies JPG image format.
		/// </summary>
		JPG = 0x00000004,

		/// <summary>
		/// corresponds to D3DFMT_L8 image format.
		/// </summary>
		BW8 = 0x00000003,

		/// <summary>
		/// corresponds to D3DFMT_R8G8B8 image format.
		/// </summary>
		R8G8B8 = 0x00000002,

		/// <summary>
		/// corresponds to D3DFMT_X8R8G8B8 image format.
		/// </summary>
		X8R8G8B8 = 0x00000001,

		/// <summary>
		/// Unknow image format.
		/// </summary>
		UnknowFormat = -1
	}

	/// <summary>
	/// Type of physic for a ground triangle
	/// </summary>
	public enum TrianglePhysics
	{
		/// <summary>
		/// any robot part may be interact with other active entities.
		/// </summary>
		InteriorExterior = 0x00000003,

		/// <summary>
		/// body or joints outer PHX may be interact with other active entities.
		/// </summary>
		Exterior = 0x00000002,

		/// <summary>
		/// body or joints inner PHX may be interact with other active entities.
		/// </summary>
		Interior = 0x00000001
	}

	/// <summary>
	/// 3D Viewing directions of the viewpoint's window.
	/// </summary>
	public enum View3DStyles
	{
		/// <summary>
		/// specifies the maximum enumerator for view directions.
		/// </summary>
		ViewMax = ViewBottom,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewBottom = 0x00000006,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewBack = 0x00000005,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewFront = 0x00000004,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewRight = 0x00000003,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewLeft = 0x00000002,

		/// <summary>
		/// Viewing direction at global 3D viewpoint.
		/// </summary>
		ViewTop = 0x00000001,

		/// <summary>
		/// specifies the start enumerator for view directions.
		/// </summary>
		ViewPerspective = 0x00000000
	}

	/// <summary>
	/// Describe the windows states as defined by the system.
	/// </summary>
	public enum WindowState
	{
		/// <summary>
		/// Use show state of the last program execution.
		/// </summary>
		StartupRemember = 0x00000200,

		/// <summary>
		/// The windows initial state is the ShowMinimized windows state.
		/// </summary>
		StartupDefault = 0x00000100,

		/// <summary>
		/// The window is shown in a normalize state.
		/// </summary>
		ShowNormal = 0x00000004,

		/// <summary>
		/// The window is shown minimized.
		/// </summary>
		ShowMinimized = 0x00000002,

		/// <summary>
		/// The window is shown maximized.
		/// </summary>
		ShowMaximized = 0x00000001,

		/// <summary>
		/// Apply show state on windows startup.
		/// </summary>
		StartupApplyWindowState = 0x00000400
	}

	/// <summary>
	/// Zone classes
	/// </summary>
	public enum ZoneStyles
	{
		/// <summary>
		/// Cone unknow class
		/// </summary>
		cone = 0x00000003,

		/// <summary>
		/// Sphere zone class
		/// </summary>
		sphere = 0x00000002,

		/// <summary>
		/// Box zone class
		/// </summary>
		box = 0x00000001,

		/// <summary>
		/// Unknow zone class
		/// </summary>
		unknow = 0x00000000
	}
}
