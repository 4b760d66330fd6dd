using System.Collections;
using Belrivel.CommonsManaged;

namespace DevicesExplorer
{
    /// <summary>
    /// The languages of the sample code.
    /// </summary>
    public enum CodeTypes
    {
        CPP,
        CPPCLI,
        CS
    }

    /// <summary>
    /// The robot and the devices that the user selected, in the list's selection order.
    /// </summary>
    public class UserSelection
    {
        public Moda.RobotPHX Robot;
        public ArrayList Devices = new ArrayList();
    }

    /// <summary>
    /// A device of the list: its name in the robot and its class.
    /// </summary>
    public class UserDevice
    {
        public string FullName;
        public ActiveEntityClasses Class;

        public UserDevice(string _FullName, ActiveEntityClasses _Class)
        {
            FullName = _FullName;
            Class = _Class;
        }
    }
}
