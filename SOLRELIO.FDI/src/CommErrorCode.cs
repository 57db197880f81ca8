namespace SOLRELIO.FDI
{
	/// <summary>
	/// Summary description for CommErrorCode.
	/// </summary>
	public class CommErrorCode
	{
		/// <summary>
		/// Holds only static constants, so instances carry no state.
		/// </summary>
		public CommErrorCode()
		{
      
		}

		//command error	
		/// <summary>
		/// If set in the field device status byte, a command error occurred.
		/// </summary>
		public static readonly byte COMMUNICATION_ERROR = (byte)0x80;

		//command errors
    /// <summary>
    /// This command is undefined in the field device.
    /// </summary>
    public static readonly byte COM_ERR_UNDEFINED = (byte)0x81;
    /// <summary>
    /// Too few data bytes were received in a transmission to the Field Device to interpret the command correctly. 	
    /// </summary>
    public static readonly byte COM_ERR_BUFFER_OVERFLOW = (byte)0x82;	
    /// <summary>
    /// Reserved for other possible causes of this code being transmitted to the Primary in the Field Device's status byte.
    /// </summary>
    public static readonly byte COM_ERR_RESERVED  = (byte)0x84;
    /// <summary>
    /// A character was received with a Longitudinal Parity Error.
    /// </summary>
    public static readonly byte COM_ERR_LONGITUD_PARITY = (byte)0x88;
    /// <summary>
    /// A character was received with a framing error (i.e. A low stop bit).
    /// </summary>
    public static readonly byte COM_ERR_FRAMING =  (byte)0x90;
    /// <summary>
    /// A receiver overrun occurred in the Field Device while receiving a character.
    /// </summary>
    public static readonly byte COM_ERR_RCVR_OVERRUN = (byte)0xa0;
    /// <summary>
    /// A character was received with a vertical parity error.
    /// </summary>
    public static readonly byte COM_ERR_VERTICAL_PARITY = (byte)0xc0;

		//response errors
     /// <summary>
		/// Command response code value for no error.
     /// </summary>
    public static readonly byte ERR_NONE = (byte)0x00;
		/// <summary>
		/// The Field Device does not recognize the Parameter value in the command data portion.
		/// </summary>
    public static readonly byte ERR_INVALID_SELECTION = (byte)0x02;
    /// <summary>
    /// The value in the command is more than the field device can store in its memory.
    /// </summary>
    public static readonly byte ERR_PARAMETER_TOO_LARGE = (byte)0x03;
    /// <summary>
    /// The value in the command is less than the field device can store in its memory.
    /// </summary>
    public static readonly byte ERR_PARAMETER_TOO_SMALL = (byte)0x04;
    /// <summary>
    /// The command set to fewer bytes than what the device expected and the device was unable to use a default value.
    /// The field device can use default values to compensate for a reduced number of data byte(s) if they are 
    /// defined as optional in the field device specification. 
    /// If the field device specification requires all byte locations in a command to be filled, and 
    /// some of the incoming bytes are “optional”, the field device will use default values for these 
    /// bytes and not transmit this error. 
    /// If the field device has no default for a required byte, it will transmit this error.
    /// </summary>
    public static readonly byte ERR_TOO_FEW_DATA_BYTES = (byte)0x05;
    /// <summary>
    /// 	Generalized error type defined by the device manufacturer.
    /// </summary>
    public static readonly byte ERR_XMTR_SPECIFIC = (byte)0x06;
    /// <summary>
    ///If a field device cannot execute a command because it contains read-only memory.
    /// </summary>
    public static readonly byte ERR_WRITE_PROTECTED = (byte)0x07;
    /// <summary>
    /// The command set a parameter to the nearest possible value.  This occurs when a command sets a device 
    /// variable to a value that is within the legal range of the device but is outside the limits of the
    /// specific device variable.  For example, the lower range value of a device may be set to a value within 
    /// the overall transmitter range but be outside the limits imposed by a particular device variable, such as URV.
    /// </summary>
    public static readonly byte WARN_SET_NEAREST = (byte)0x08;
    /// <summary>
    /// If set in lower 5 bit of response code, the field device is in multi-drop mode.
    /// I.e. response code is in fact field device status. 
    /// </summary>
    public static readonly byte MULTIDROP_MODE = (byte)0x0B;
    /// <summary>
    /// Read-only variable or access lock prevents write.
    /// </summary>
    public static readonly byte ERR_ACCESS_RESTRICTED = (byte)0x10;
    /// <summary>
    /// Another master is already communicating with the field device - this command is aborted.
    /// </summary>
    public static readonly byte ERR_BUSY = (byte)0x20;
    /// <summary>
    /// The device was not in proper mode to perform the command, or the command was unrecognized.
    /// i.e. also: The sequence number is incorrect when downloading.
    /// </summary>
    public static readonly byte ERR_NO_COMMAND = (byte)0x40;
	}
}
