/*
 * Computes the safe failure fraction for a subsystem of one or two channels. Getsafefailrate
 * derives a safe failure rate for each element from its λD and RDF. These safe rates are added to
 * the detected dangerous rates to form the numerator. The denominator is the safe rates plus the
 * channel totals held in C1totFailrate and C2totFailrate, which must be set on the instance before
 * calling.
 */
namespace EVRIVIK.CoreCalculation
{
    public class CalculateSFF
    {
        /// <summary>
        /// Channel 1 total added to the SFF denominator; it stays 0 unless the caller sets it.
        /// </summary>
        float c1totFailrate = 0;

        /// <summary>
        /// Total Failure rate of Channel 1 
        /// </summary>
        public float C1totFailrate
        {
            get { return c1totFailrate; }
            set { c1totFailrate = value; }
        }

        float c2totFailrate = 0;

        /// <summary>
        /// Total Failure rate of Channel2
        /// </summary>
        public float C2totFailrate
        {
            get { return c2totFailrate; }
            set { c2totFailrate = value; }
        }

        /// <summary>
        /// rdf is a fraction here: λS = (1−rdf)·λD ÷ rdf, so λD 1e-6 at rdf 0.75 gives about
        /// 3.3e-7. An rdf of 0 returns 0 instead of dividing.
        /// </summary>
        public static float Getsafefailrate(float dangerrate, float rdf)
        {
            float temprdf = rdf;
            if (temprdf == 0) 
            {
                return 0F;
            }
            float safefailRate = (1 - temprdf) * dangerrate /temprdf ;
            return safefailRate;
	    }

        /// <summary>
        /// Returns (safe + detected dangerous) ÷ (safe + C1totFailrate) for channel 1 only. Each
        /// element's RDF and DC are percentages and are divided by 100. Returns 0 when the
        /// denominator is 0.
        /// </summary>
        public double GetSFFforOneChannel(Model.Subsystem ssb)
        {
            float sniUniDeTotSSB = 0;
            float deTotSSB = 0;
            foreach (var item in ssb.Channels[0].Elements)
            {
                sniUniDeTotSSB += CalculateSFF.Getsafefailrate(item.LambdaD, ((item.RDF / 100)));
                deTotSSB += item.LambdaD * (item.DcValue / 100);
            }
            float sffSSB = sniUniDeTotSSB + deTotSSB;
            float toteandUni_sfr = sniUniDeTotSSB + c1totFailrate;
            if (toteandUni_sfr == 0)
            {
                return 0;
            }
            else
            {
                return (sffSSB) / toteandUni_sfr;
            }
        }

        /// <summary>
        /// Computes the same ratio pooled over both channels, with both channel totals in the
        /// denominator. The subsystem needs at least two channels.
        /// </summary>
        public float GetSFFforTwoChannel(Model.Subsystem ssb)
        {
            float sniUniDeTotSSB1 = 0;
            float deTotSSB1 = 0;
            float sniUniDeTotSSB2 = 0;
            float deTotSSB2 = 0;
           //Calculate sff for Channel 1.
            foreach (var item in ssb.Channels[0].Elements)
            {
                sniUniDeTotSSB1 += CalculateSFF.Getsafefailrate(item.LambdaD, ((item.RDF / 100)));
                deTotSSB1 += item.LambdaD * (item.DcValue / 100);
            }
            //Calculate sff for Channel 2.
            foreach (var item in ssb.Channels[1].Elements)
            {
                sniUniDeTotSSB2 += CalculateSFF.Getsafefailrate(item.LambdaD, ((item.RDF / 100)));
                deTotSSB2 += item.LambdaD * (item.DcValue / 100);
            }
            float sffSSB = sniUniDeTotSSB1 + deTotSSB1 + sniUniDeTotSSB2 + deTotSSB2;
            float toteandUni_sfr = sniUniDeTotSSB1 + c1totFailrate + sniUniDeTotSSB2 + c2totFailrate;
            if (toteandUni_sfr == 0)
            {
                return 0;
            }
            else
            {
                return (float) ((sffSSB) / toteandUni_sfr);
            }
        }
    }
}
