/*
 * Parses the device-information JSON that the printer returns into a DeviceInfo object, giving
 * null when parsing fails.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ObnoVex
{
    /// <summary>
    /// Holds the fields read from the device-information JSON, under the JSON member names mfg,
    /// productname and revision.
    /// </summary>
    public class DeviceInfo
    {
        [DataMember(Name = "mfg")]
        public string mfg = "";

        [DataMember(Name = "productname")]
        public string productname = "";

        [DataMember(Name = "revision")]
        public string revision = "";

        /// <summary>
        /// Any exception, including one from malformed JSON or a null json argument, is turned into
        /// a null result, so callers must treat null as an unrecognised device.
        /// </summary>
        public static DeviceInfo JsonToDeviceInfo(string json)
        {
            try
            {
                var ser = new DataContractJsonSerializer(typeof(DeviceInfo));

                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    return (DeviceInfo)ser.ReadObject(ms);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
