using System.Collections.Generic;

namespace Remote_config_wpf
{
    /// <summary>
    /// The platform addresses the rows offer in their address boxes. A row writes the selected index plus an
    /// offset into its frame, and the selected text becomes the address of the hardware item it defines.
    /// </summary>
    public class addrs
    {
        /// <summary>
        /// Analog values C01-C60: index+1 is the address (C01-C10 the device's inputs, C11-C60 the 485 sensors).
        /// </summary>
        public List<string> mnl { get; } = Numbered("C", 1, 60);

        /// <summary>
        /// The device's 24 relay outputs A01-A24: index+1 is the address.
        /// </summary>
        public List<string> jdq { get; } = Numbered("A", 1, 24);

        /// <summary>
        /// Relays driven over 485, A25-A49: index+25 is the address.
        /// </summary>
        public List<string> addjdq { get; } = Numbered("A", 25, 49);

        /// <summary>
        /// Values written to 485 devices, D11-D20: index+11 is the address.
        /// </summary>
        public List<string> setValueaddr { get; } = Numbered("D", 11, 20);

        private static List<string> Numbered(string prefix, int first, int last)
        {
            var list = new List<string>();
            for (int i = first; i <= last; i++)
            {
                list.Add(prefix + i.ToString().PadLeft(2, '0'));
            }
            return list;
        }
    }
}
