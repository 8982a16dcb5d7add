/*
 * Derives a device's loop count and optical-input count from a model-number string. Assigning
 * ModelNumber resets both public counts to zero. It then reads the first three characters as a
 * family code and fills the counts, either from fixed values for that code or from digit
 * characters at fixed positions in the string. An unlisted code, a null string, or a string of
 * nine characters or fewer leaves both counts at zero.
 */
using System;
using System.Collections.Generic;

namespace Talvevan
{
    public class ModelNumberDecoderClass
    {
        private string _ModelNumber;
        public string ModelNumber
        {
            get
            {
                return _ModelNumber;
            }
            // The setter is the only place the counts are computed. NumberOfLoops and
            // NumberOfOpticalInputs are public fields, so anything written to them directly is
            // overwritten the next time ModelNumber is assigned.
            set
            {
                _ModelNumber = value;
                try
                {
                    // Resetting before parsing means that a code the switch does not list, or a
                    // parse that throws part way, leaves zeros rather than the previous model's
                    // values.
                    NumberOfLoops = 0;
                    NumberOfOpticalInputs = 0;

                    // At least ten characters are required, which covers index 8, the highest
                    // index read below.
                    if (_ModelNumber != null && _ModelNumber.Length > 9)
                    {
                        // Get the Prefix
                        string prefix = _ModelNumber.Substring(0,3);
                        // Any model starting with ST or PM collapses to a single key whatever its
                        // third character, so STQ... and STR... both land on case STx.
                        if (prefix[0] == 'S' && prefix[1] == 'T') prefix = "STx";
                        if (prefix[0] == 'P' && prefix[1] == 'M') prefix = "PMx";

                        switch (prefix)
                        {
                            case "RMF":
                                // Index 5 is a single digit giving the loop count, and this family
                                // gets one optical input per loop.
                                NumberOfLoops = Int32.Parse(_ModelNumber[5].ToString());
                                NumberOfOpticalInputs = NumberOfLoops;
                                break;
                            case "RMZ":
                                // Two digits at indexes 5 and 6 give the loops. For example,
                                // RMZXX0408YY reads "04" and gets 4 loops; neither index 7 nor
                                // index 8 holds A, so "08" gives 8 optical inputs.
                                NumberOfLoops = Int32.Parse(_ModelNumber[5].ToString() + _ModelNumber[6].ToString());
                                // If index 7 or index 8 holds A, the optical count is zero. A
                                // non-digit other than A makes Int32.Parse throw, and the catch
                                // swallows it with loops already set and optical inputs still zero
                                // from the reset.
                                if (_ModelNumber[7].ToString() != "A" && _ModelNumber[8].ToString() != "A")
                                {
                                    NumberOfOpticalInputs = Int32.Parse(_ModelNumber[7].ToString() + _ModelNumber[8].ToString());
                                }
                                else
                                {
                                    NumberOfOpticalInputs = 0;
                                }
                                break;
                            case "RMC":
                                NumberOfLoops = Int32.Parse(_ModelNumber[5].ToString());
                                NumberOfOpticalInputs = 0;
                                break;
                            case "RMH":
                            case "RMU":
                                NumberOfLoops = Int32.Parse(_ModelNumber[5].ToString());
                                // The loop count still comes from index 5, but the optical count
                                // is fixed at 16 for both codes.
                                NumberOfOpticalInputs = 16;
                                break;
                            case "RMG":
                                // From this case on the counts are fixed per code, and no
                                // character after the prefix is read.
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "PED":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "PGL":
                                NumberOfLoops = 2;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "ATS":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "AC4":
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "BRK":
                            case "RMT":
                                NumberOfLoops = 6;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "RME":
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "RMB":
                                NumberOfLoops = 0;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "RMA":     // CT, Alarm output
                                NumberOfLoops = 0;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "STx":     // Stack
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0;
                                break;
                            case "PMx":     // Panel Mount
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0;
                                break;
                        }
                    }
                }
                // if this didn't work just do what you used to do.
                catch
                {
                }
            }
        }
        public int NumberOfLoops;
        public int NumberOfOpticalInputs;

    }
}
