using System;
using System.Globalization;

namespace EVRIVIK.Model
{
    /// <summary>
    /// Assign a unique id to each object.
    /// </summary>
    public class ItemID : ICloneable
    {
        /// <summary>
        /// Id of safety function
        /// </summary>
        public int SFID { get; set; }

        /// <summary>
        /// Id of subsystem
        /// </summary>
        public int SSID { get; set; }

        /// <summary>
        /// Id of channel
        /// </summary>
        public int CHID { get; set; }

        /// <summary>
        /// Id of element
        /// </summary>
        public int SSEID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemID"/> class.
        /// </summary>
        /// <param name="sfcount">The sfcount.</param>
        public ItemID(int sfcount)
        {
            SFID = sfcount;
            SSID = 0;
            CHID = 0;
            SSEID = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemID"/> class.
        /// </summary>
        /// <param name="sfcount">The sfcount.</param>
        /// <param name="sscount">The sscount.</param>
        public ItemID(int sfcount, int sscount)
        {
            SFID = sfcount;
            SSID = sscount;
            CHID = 0;
            SSEID = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemID"/> class.
        /// </summary>
        /// <param name="sfcount">The sfcount.</param>
        /// <param name="sscount">The sscount.</param>
        /// <param name="chcount">The chcount.</param>
        public ItemID(int sfcount, int sscount, int chcount)
        {
            // SSEID is not set here and stays at its default of 0, matching the shorter
            // constructors.
            SFID = sfcount;
            SSID = sscount;
            CHID = chcount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemID"/> class.
        /// </summary>
        /// <param name="sfcount">The sfcount.</param>
        /// <param name="sscount">The sscount.</param>
        /// <param name="chcount">The chcount.</param>
        /// <param name="secount">The secount.</param>
        public ItemID(int sfcount, int sscount, int chcount, int secount)
        {
            SFID = sfcount;
            SSID = sscount;
            CHID = chcount;
            SSEID = secount;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>returns id as string</returns>
        public string ConvertToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", this.SFID, this.SSID, this.CHID, this.SSEID);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // MemberwiseClone copies all four int parts, so the clone is fully independent.
            return this.MemberwiseClone();
        }
    }
}
