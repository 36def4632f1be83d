/*
 * Supplies the USB identifier pairs used to recognise three controller families. Each property
 * builds a new tuple pairing a product id with a vendor id. All three vendor ids hold the same
 * value.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.USB
{
    /// <summary>
    /// Usb device identification.
    /// </summary>
    public static class UsbDeviceIdentification
    {
        // m221 types
        private const int M221Pid = 0x0035;  // M221, 53 decimal
        private const int P221Vid = 0x16DE;
		// me200 types
        private const int Me200Pid = 0x0039; // 57 decimal
        private const int Me200Vid = 0x16DE;

        // me100 types
        private const int Me100Pid = 0x003A; // 58 decimal
        private const int Me100Vid = 0x16DE;
        

        /// <summary>
        /// Item1 is the product id and Item2 the vendor id, in that order for all three properties.
        /// Callers matching a device must compare fields in this order. M221Controller pairs
        /// M221Pid with P221Vid.
        /// </summary>
        public static Tuple<int, int> M221Controller
        {
            get
            {
                return new Tuple<int, int>(M221Pid, P221Vid);
            }
        }
        
        public static Tuple<int, int> Me200Controller
        {
            get
            {
                return new Tuple<int, int>(Me200Pid, Me200Vid);
            }
        }
        
        public static Tuple<int, int> Me100Controller
        {
            get
            {
                return new Tuple<int, int>(Me100Pid, Me100Vid);
            }
        }
    }
}
