using SOLRELIO.Core;
using SOLRELIO.Util;
using System;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// HartFrame is a basic unit of communication between Field device and master
    /// </summary>
    public class HartFrame : DPIBase
    {
        /// <summary>
        /// Max size of datafield
        /// </summary>
        public static readonly byte _MAXDATASIZE = 255;

        /// <summary>
        /// Long is the default. Pack takes the address width and content from the delimiter.
        /// </summary>
        private HartFrameType _FrameType = HartFrameType.Long;
        private HartDelimiter _Delimiter = 0;
        /// <summary>
        /// Eventually will contain frame specific data
        /// </summary>
        protected byte[] _Data = null;
        /// <summary>
        /// Pack writes this many 0xFF bytes before the delimiter and leaves them out of the
        /// checksum; Clear sets it to zero.
        /// </summary>
        private byte _PreampleCount = 5;
        private long _Address = 0;
        private HartMasterType _MasterType;
        /// <summary>
        /// Pack puts this byte in the first address byte of a long frame, with 0x80 added for a
        /// primary master.
        /// </summary>
        private byte _ManufactureID = 0x1f;
        private byte _DeviceTypeCode = 0;
        private byte _PollingAddress = 0;
        private long _DeviceID = 0;
        private ushort _Command = 0;
        private byte _CommaFDAtaLength = 0;
        private byte _Status1 = 0;
        private byte _Status2 = 0;
        private byte _DataSize = 0;
        private byte _CheckSum;
        private bool _Status;
        private bool _CheckSumError = false;
        private byte _Index = 0;
        private DateTime startTime;

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        private DateTime endTime;

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        /// <summary>
        /// Checksum status in the response frame
        /// </summary>
        public bool CheckSumError
        {
            get { return _CheckSumError; }
            set { _CheckSumError = value; }
        }



        /// <summary>
        /// For Short Frames, The address is called the Polling address.
        /// </summary>
        public byte PollingAddress
        {
            get { return _PollingAddress; }
            set { _PollingAddress = value; }
        }
        /// <summary>
        /// For long address 
        /// </summary>
        public byte ManufactureID
        {
            get { return _ManufactureID; }
            set { _ManufactureID = value; }
        }
        /// <summary>
        /// For long address 
        /// </summary>
        public byte DeviceTypeCode
        {
            get { return _DeviceTypeCode; }
            set { _DeviceTypeCode = value; }
        }
        /// <summary>
        /// For long address
        /// </summary>
        public long DeviceID
        {
            get { return _DeviceID; }
            set { _DeviceID = value; }
        }
        public HartFrameType FrameType
        {
            get { return _FrameType; }
            set { _FrameType = value; }
        }
        /// <summary>
        /// Sets the number of preample required as part of the frame
        /// HART Rev 5.x >= 5
        /// HART Rev 6.x >= 2
        /// HART Rev 7.x >= 20
        /// </summary>
        public byte PreampleCount
        {
            get { return _PreampleCount; }
            set { _PreampleCount = value; }
        }
        /// <summary>
        /// Delimeter is the first character of the frame.
        /// </summary>
        public HartDelimiter Delimiter
        {
            get { return _Delimiter; }
            set { _Delimiter = value; }
        }
        /// <summary>
        /// short address is 1 byte
        /// Long address (3 bytes) datafield['1' To '38'] of the 'Identity' Command Response
        /// </summary>
        public long Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        /// <summary>
        /// Refer specification to know more about the command structure.
        /// Command is 1 byte if _Command is > 255 then first byte will be 31 and rest
        /// will be stored in sencond byte.
        /// </summary>
        public ushort Command
        {
            get { return _Command; }
            set { _Command = value; }
        }
        /// <summary>
        /// Byte count in 1 byte.
        /// </summary>
        public byte CommaFDAtaLength
        {
            get { return _CommaFDAtaLength; }
            set { _CommaFDAtaLength = value; }
        }

        public HartMasterType MasterType
        {
            get { return _MasterType; }
            set { _MasterType = value; }
        }

        /// <summary>
        /// This returns description whether slave is response to primary master or not.
        /// </summary>
        public bool IsResponseToPrimaryMaster
        {
            get
            {
                // Bit 39 of a five-byte long address or bit 7 of a one-byte short address marks
                // the primary master. Example: a short address of 0x85 gives true.
                return IsLongAddress ? ((0x8000000000L & _Address) == 0x8000000000L) : ((0x80L & _Address) == 0x80L);
            }
        }

        /// <summary>
        /// This returns if slave is going to or in burst mode.
        /// </summary>
        public bool IsSlaveInBurstMode
        {
            get
            {
                // Bit 38 of a long address or bit 6 of a short address is the burst mode flag.
                return IsLongAddress ? ((0x4000000000L & _Address) == 0x4000000000L) : ((0x40L & _Address) == 0x40L);
            }
        }

        /// <summary>
        /// This property returns if the frame is long or short frame
        /// </summary>
        public bool IsLongAddress
        {
            get
            {
                // Only the three long delimiters count, so a delimiter value outside the enum is
                // treated as short.
                if (_Delimiter == HartDelimiter.BurstFrameLong || _Delimiter == HartDelimiter.MasterToSlaveLong || _Delimiter == HartDelimiter.SlaveToMasterLong) 
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This property returns if there is any device status in the response
        /// </summary>
        public bool HasStatus
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// This property returns true if the response has error
        /// </summary>
        public bool IsErrorFrame
        {
            get
            {
                // Status1 is taken from the first data byte in Unpack, so any nonzero first byte
                // makes this true.
                return _Status1 != 0;
            }
        }

        /// <summary>
        /// This property returns actual data size
        /// </summary>
        public byte DataSize
        {
            get { return _DataSize; }
            set
            {
                _DataSize = value;
            }
        }

        /// <summary>
        /// This returns status byte 1 in the response of the command
        /// </summary>
        public byte Status1
        {
            get { return _Status1; }
            set { _Status1 = value; }
        }

        /// <summary>
        /// This property returns status byte 2 in the response of the command
        /// </summary>
        public byte Status2
        {
            get { return _Status2; }
            set { _Status2 = value; }
        }

        /// <summary>
        /// Contains command specific data.
        /// </summary>
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// Command transaction checksum
        /// </summary>
        public byte CheckSum
        {
            get { return _CheckSum; }
            set { _CheckSum = value; }
        }
        public HartFrame()
        {
        }

        public HartFrame(HartFrameType frameType)
        {
            // frameType is a value type, so this check never fails.
            Guard.ArgumentNotNull(frameType, "frameType");

            _FrameType = frameType;
        }

        /// <summary>
        /// Allocate data field buffer.
        /// </summary>
        public void AllocDataBuffer()
        {
            // The buffer length comes from DataSize, so set DataSize before this call. AppendBytes
            // needs the buffer to exist.
            _Data = new byte[_DataSize];
        }

        /// <summary>
        /// This function add the data into the 'Data' field of the command.
        /// </summary>
        /// <param name="data">它将要附加到“数据”字段中的数据</param>
        public void AppendBytes(byte[] data)
        {
            // The length is cast to byte, so an array longer than 255 bytes is copied only in
            // part, by the length modulo 256.
            AppendBytes(data, 0, (byte)data.Length);
        }

        /// <summary>
        /// This function add the data into the 'Data' field of the command.
        /// </summary>
        /// <param name="data">它将要附加到“数据”字段中的数据</param>
        public void AppendBytes(byte[] data, byte size)
        {
            AppendBytes(data, 0, size);
        }

        /// <summary>
        /// This function add the data into the 'Data' field of the command.        
        /// </summary>
        /// <param name="data">它将要附加到“数据”字段中的数据</param>
        public void AppendBytes(byte[] data, int offset, byte size)
        {
            // The copy starts at _Index, the running write position. Array.Copy throws when the
            // total goes past the length of _Data.
            Array.Copy(data, offset, _Data, _Index, size);
            // _Index is a byte, so it wraps after 255 bytes.
            _Index += size;
        }

        /// <summary>
        /// This function does the cloning of the model for storing the copy of the current model.
        /// </summary>
        /// <returns>这个函数做克隆的模式存储当前模式的副本。</returns>
        public object Clone()
        {
            HartFrame cloneObj = new HartFrame();
            cloneObj._Address = this._Address;
            cloneObj._ManufactureID = this._ManufactureID;
            cloneObj._DeviceTypeCode = this._DeviceTypeCode;
            cloneObj._DeviceID = this._DeviceID;
            cloneObj._PollingAddress = this._PollingAddress;
            cloneObj._MasterType = this._MasterType;
            cloneObj._CheckSum = this.CheckSum;
            cloneObj._Command = this._Command;
            cloneObj._CommaFDAtaLength = this._CommaFDAtaLength;
            if (this._Data != null)
                cloneObj._Data = (byte[])this._Data.Clone();
            cloneObj._DataSize = this._DataSize;
            cloneObj._Delimiter = this._Delimiter;
            cloneObj._FrameType = this._FrameType;
            cloneObj._Index = this._Index;
            cloneObj._PreampleCount = this._PreampleCount;
            cloneObj.Status1 = this.Status1;
            cloneObj.Status2 = this.Status2;
            cloneObj.CheckSumError = this.CheckSumError;
            return cloneObj;
        }

        /// <summary>
        /// This function is to clear the data.
        /// </summary>
        public void Clear()
        {
            // The preamble count becomes zero, not the default of 5, so a frame packed after Clear
            // has no preamble bytes.
            _PreampleCount = 0;
            _Delimiter = 0;
            _Address = 0;
            _Command = 0;
            _CommaFDAtaLength = 0;
            _DataSize = 0;
            _Status1 = 0;
            _Status2 = 0;
            _Data = null;
            _CheckSum = 0;
            _Index = 0;
        }

        private void PackAddress(HartMasterType masterType)
        {
            // The address is rebuilt from its parts here, which replaces any value set through
            // Address.
            _Address = 0;
            // The address follows the delimiter, as its width in Pack does.
            if (IsLongAddress)
            {
                if (masterType == HartMasterType.PrimaryMaster)
                {
                    _Address = 0x80;
                }

                // The first byte keeps the low 6 bits of ManufactureID; bit 7 is the master flag
                // and bit 6 the burst flag. For example, 0x1F becomes 0x9F.
                _Address = _Address + (_ManufactureID & 0x3F);

                _Address <<= 8;

                _Address = _Address | _DeviceTypeCode;
                // Shifting by 24 leaves three bytes for DeviceID, which keeps its low 3 bytes.
                _Address <<= 24;
                _Address = _Address | (_DeviceID & 0xFFFFFF);
            }
            else
            {
                if (masterType == HartMasterType.PrimaryMaster)
                {
                    _Address = 0x80;
                }

                // Adding 0x80 gives the primary master flag. A polling address above 0x7F would
                // carry into the higher bits.
                _Address = _Address + _PollingAddress;
            }
        }

        /// <summary>
        /// Unpacks the input commandBuffer (i.e it's a response on the channel for the corresponding device.
        /// This function finally will call AddReceivedMessageDetails of handler class for raising the events.
        /// </summary>
        /// <param name="commandBuffer">它拥有的是在通道上对应设备的响应</param>
        public void Unpack(byte[] commandBuffer)
        {
            // The parser has no preamble step. It reads the delimiter from byte 0, so the buffer
            // must start at the delimiter.
            Guard.CollectionNotNullOrEmpty(commandBuffer, "commandBuffer");
            HartFrameState state = HartFrameState.None;
            int index = 0;

            while (index < commandBuffer.Length && state != HartFrameState.Ready)
            {
                switch (state)
                {
                    case HartFrameState.None:
                        state = HartFrameState.Preample;
                        break;
                    case HartFrameState.Preample:
                        state = HartFrameState.Delimiter;
                        break;
                    // 到达分隔符部分
                    case HartFrameState.Delimiter:
                        Delimiter = (HartDelimiter)commandBuffer[index];
                        index++;
                        state = HartFrameState.Address;
                        break;
                    case HartFrameState.Address:
                        // The address width follows the delimiter just read. Long is 5 bytes and
                        // short is 1.
                        int addrSize = IsLongAddress ? 5 : 1;
                        // A truncated buffer is reported through CheckSumError, and the method
                        // returns early.
                        if (commandBuffer.Length - index < addrSize)
                        {
                            CheckSumError = true;
                            return;
                        }
                        // The address is ORed into the current value rather than replacing it, so
                        // a frame reused for a second parse mixes in the old address bits.
                        Address = Address | commandBuffer[index];
                        index++;
                        for (int addr = 1; addr < addrSize; addr++)
                        {
                            Address <<= 8;
                            Address |= commandBuffer[index];
                            index++;
                        }
                        state = HartFrameState.Command;
                        break;
                    // 到达命令部分
                    case HartFrameState.Command:
                        // Only one command byte is read. An expanded command (31 followed by the
                        // real number) is not decoded here.
                        Command = commandBuffer[index];
                        index++;
                        state = HartFrameState.ByteCount;
                        break;
                    // 命令结束到达字节数统计部分
                    case HartFrameState.ByteCount:
                        CommaFDAtaLength = commandBuffer[index];
                        DataSize = CommaFDAtaLength;
                        // The buffer is allocated here and then replaced by the copy in the Data
                        // step. It stays empty when the byte count is zero.
                        AllocDataBuffer();
                        index++;
                        if (CommaFDAtaLength == 0)
                            state = HartFrameState.CheckByte;
                        else
                            state = HartFrameState.Status;
                        break;
                    case HartFrameState.Status:
                        if (DataSize != 0)
                            state = HartFrameState.Data;
                        else
                            state = HartFrameState.CheckByte;
                        break;
                    // 数据部分
                    case HartFrameState.Data:
                        // If fewer than DataSize bytes remain, the frame is flagged as a checksum
                        // error and parsing stops.
                        if (commandBuffer.Length - index < DataSize)
                        {
                            CheckSumError = true;
                            return;
                        }
                        byte[] dataBuffer = new byte[DataSize];
                        Array.Copy(commandBuffer, index, dataBuffer, 0, DataSize);
                        this.Data = dataBuffer;
                        index += DataSize;

                        // The status bytes are read only from data of 2 or more bytes, and Data
                        // still includes them.
                        if (dataBuffer != null && dataBuffer.Length > 1)
                        {
                            _Status1 = dataBuffer[0];
                            _Status2 = dataBuffer[1];
                        }
                        state = HartFrameState.CheckByte;
                        break;
                    case HartFrameState.CheckByte:
                        CheckSum = commandBuffer[index];
                        int chksum = 0;
                        // The XOR covers every byte from the delimiter up to but not including the
                        // check byte.
                        for (int chks = 0; chks < index; chks++)
                            chksum ^= commandBuffer[chks];

                        CheckSumError = false;
                        if (chksum != CheckSum)
                        {
                            CheckSumError = true;
                        }
                        
                        index++;
                        state = HartFrameState.Ready;
                        break;
                }
            }
            // A buffer that ends before the check byte has no checksum to match.
            if (state != HartFrameState.Ready)
                CheckSumError = true;
        }

        /// <summary>
        /// Packs the single command, frame details in the buffer and return it to DDConnector class for transaction
        /// </summary>
        /// <returns>单向命令，包含传输数据，并返回到 DDConnector 类做事务处理</returns>
        public byte[] Pack(HartMasterType masterType)
        {
            // masterType is an enum, so this check never fails.
            Guard.ArgumentNotNull(masterType, "masterType");

            int index = 0;
            // The total size is preamble + delimiter + address (5 or 1) + command + byte count +
            // checksum. For a short frame with 5 preambles and no data, that is 10 bytes.
            int total = _PreampleCount + 1 + (IsLongAddress ? 5 : 1) + 1 + 1 + 1;
            if (this.Data != null)
            {
                total += this.Data.Length;
                // The byte count always follows Data when Data is set, and is cast to byte.
                CommaFDAtaLength = (byte)this.Data.Length;
            }
            if (Command > 0xff)
                total += 2;

            byte[] frameBuffer = new byte[total];

            for (; index < _PreampleCount; index++)
            {
                frameBuffer[index] = 0xff;
            }
            // Delimiter
            frameBuffer[index] = (byte)_Delimiter;
            index++;
            // 填入地址
            int addrSize = IsLongAddress ? 5 : 1;
            // _srcAddress is computed but the bytes come from PackAddress, so a value set through
            // Address is never sent.
            long _srcAddress = Address;
            if (masterType == HartMasterType.PrimaryMaster)
                _srcAddress = _srcAddress | (IsLongAddress ? 0x8000000000L : 0x80L);
            // The address is written from its last byte backwards, so the most significant byte
            // comes first.
            int addrIndex = index + addrSize - 1;
            PackAddress(masterType);
            for (int ai = 0; ai < addrSize; ai++)
            {
                frameBuffer[addrIndex] = (byte)(_Address & 0xff);
                addrIndex--;
                _Address >>= 8;
                index++;
            }

            ////refer (HCF_SPEC-127 - HART Data Link Layer Specification revision 7.2.)
            ////(e) = Extended Command Number or expansion. 0 to 255
            //eg: if command is 862 then "31" will be put
            if (Command > 0xff)
            {
                frameBuffer[index] = (byte)0x1f;
                index++;
                // The two command bytes open the data field and are counted in the byte count.
                // For example, 862 (0x35E) with no data is sent as 31, 2, 0x03, 0x5E.
                frameBuffer[index] = (byte)(CommaFDAtaLength + 2);
                index++;
                frameBuffer[index] = (byte)(Command >> 8);
                index++;
                frameBuffer[index] = (byte)(0xff & Command);
                index++;
            }
            else
            {
                frameBuffer[index] = (byte)Command;
                index++;
                frameBuffer[index] = (byte)CommaFDAtaLength;
                index++;
            }
            if (this.Data != null)
                Array.Copy(this.Data, 0, frameBuffer, index, this.Data.Length);
            // The index advances by the byte count even when Data is null. A nonzero count with no
            // data leaves zero bytes there.
            index += CommaFDAtaLength;
            byte checkSum = 0;
            // Find the cheksum bye
            for (int cs = PreampleCount; cs < index; cs++)
            {
                checkSum ^= frameBuffer[cs];
            }

            frameBuffer[index] = checkSum;
            index++;

            return frameBuffer;
        }
    }
}
