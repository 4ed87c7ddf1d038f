/*
 * Wraps the native energy meter calls in an instance. The data property starts sampling, copies up
 * to 100 samples into pwrData while the meter reports the run state, then stops it, appending
 * timestamps and counters to the tx text as it goes. The time and value properties query the
 * native side on every get and share one field each as the output buffer.
 */
using System;

namespace AlnoTo.Service
{
    using Direct = AlnoTo.Direct.Service.EnergyMeter;

    public class EnergyMeter
    {
        private uint rdMut;
        private uint wrMut;

        private Int64 sampleTime;
        private float samplVal;
        Direct.PWRDATA testData;
        uint startIdx;
        uint ndx;

        public DateTime t1, t2, t3, t4;

        public Direct.PWRDATA[] pwrData = new Direct.PWRDATA[100];
        /// <summary>
        /// Each get resets ndx but not pwrData, so slots beyond the samples read this time keep
        /// earlier values; the getter returns the pwrData field itself, not a copy.
        /// </summary>
        public Direct.PWRDATA[] data
        {
            get
            {
                ndx = 0;
                t1 = DateTime.Now;
                tx += "t1=" + t1.ToString() + "." + $"{ t1.Millisecond:000}" + "\r\n";
                Direct.ControlWord(Direct.PWRCTRLW.pwrCTRL_START);
                while (Direct.GetStatus(ref rdMut, ref wrMut) == Direct.PWRRESULT.pwrRes_RUN)
                {
                    t2 = DateTime.Now;
                    startIdx = 0;
                    // The bound wrMut - rdMut is evaluated again on each pass, using the counters
                    // that GetStatus refreshes inside the loop.
                    for (uint i = 0; i < (wrMut - rdMut); i++)
                    {
                        Direct.GetStatus(ref rdMut, ref wrMut);
                        if (Direct.GetSamples(ref testData, ref startIdx) == Direct.PWRRESULT.pwrRes_OK)
                        {
                            tx += "t2=" + t2.ToString() + "." + $"{ t2.Millisecond:000}" + " " + wrMut.ToString() + ":" + rdMut.ToString()+"\r\n";
                            t3 = DateTime.Now;
                            tx += "t3=" + t3.ToString() + "." + $"{ t3.Millisecond:000}" + " " + wrMut.ToString() + ":" + rdMut.ToString() + " i=" + i.ToString() + "\r\n";
                            // ndx counts only the samples GetSamples returned as OK. When it
                            // reaches 100 the meter is sent STOP and the inner loop ends, after
                            // which the outer loop checks GetStatus again.
                            if (ndx < pwrData.Length)
                            {
                                // The startIdx that GetSamples hands back is kept in the sample's
                                // Marker.
                                testData.Marker = startIdx;
                                pwrData[ndx] = testData;
                            }
                            else
                            {
                                Direct.ControlWord(Direct.PWRCTRLW.pwrCTRL_STOP);
                                t4 = DateTime.Now;
                                tx += "t4=" + t4.ToString() + "." + $"{ t4.Millisecond:000}" + "\r\n";
                                break;
                            }
                            ndx++;
                        }
                    }
                }
                return pwrData;
            }
        }
        public DateTime startTime
        {
            get
            {
                Direct.GetTime(Direct.PWRTIME.pwrTIME_Sample, ref sampleTime);
                // FromFileTime reads the native value as a Windows file time and converts it to
                // local time.
                DateTime testTime = DateTime.FromFileTime(sampleTime);
                return testTime;
            }
        }
        public DateTime nowTime
        {
            get
            {
                Direct.GetTime(Direct.PWRTIME.pwrTIME_Now, ref sampleTime);
                DateTime testTime = DateTime.FromFileTime(sampleTime);
                return testTime;
            }
        }
        public float enerMeter
        {
            get
            {
                Direct.Value(Direct.PWRVAL.pwrVAL_EnerMeter, ref samplVal);
                return samplVal;
            }
        }
        public DateTime userTime
        {
            get
            {
                Direct.GetTime(Direct.PWRTIME.pwrTIME_User, ref sampleTime);
                DateTime testTime = DateTime.FromFileTime(sampleTime);
                return testTime;
            }
        }
        public float userMeter
        {
            get
            {
                Direct.Value(Direct.PWRVAL.pwrVAL_UserMeter, ref samplVal);
                return samplVal;
            }
        }

        /// <summary>
        /// Diagnostic text that the data getter only ever appends to; nothing here clears it.
        /// </summary>
        public string tx="";

        public Direct.PWRRESULT start()
        {
            return Direct.ControlWord(Direct.PWRCTRLW.pwrCTRL_START);
        }

        public Direct.PWRRESULT stop()
        {
            return Direct.ControlWord(Direct.PWRCTRLW.pwrCTRL_STOP);
        }

        public Direct.PWRRESULT item(ref Direct.PWRDATA testData, ref uint startIdx)
        {
            return Direct.GetSamples(ref testData, ref startIdx);
        }
    }
}
