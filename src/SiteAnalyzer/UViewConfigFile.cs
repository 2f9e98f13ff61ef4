/*
 * Saves and loads a UViewConfigDef.UViewConfig as XML through one shared static XmlSerializer.
 * Save and Load follow the same pattern: open a FileStream, run the serializer, and on an
 * IOException wait 100 ms and try again, up to six attempts. Any other exception is printed
 * through WriteExceptionInfo, together with its first inner exception, and ends the call. Both
 * methods return 0 on success and -1 on failure, and report details only to the console. Test
 * builds a sample configuration, saves it and reads it back into a new object.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SiteAnalyzer
{
    /// <summary>
    /// Manages the loading and saving of the Uview configure file
    /// </summary>
    public class UViewConfigFile
    {
        // ser/deser the UViewConfig class
        private static XmlSerializer m_Serializer =
            new System.Xml.Serialization.XmlSerializer(typeof(UViewConfigDef.UViewConfig));

        /// <summary>
        /// Saves the configuration to the specified xml file name.
        /// </summary>
        public static int Save(string fpath, UViewConfigDef.UViewConfig uviewconfig)
        {
            // Counts IOExceptions. The first failure makes it 1; when the sixth makes it 6,
            // retrycnt>5 returns -1. That gives at most six attempts, with five 100 ms waits
            // between them.
            int retrycnt = 0;
            int retval = 0;

            while(true)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so the
                    // previous content is gone as soon as the stream opens.
                    using (FileStream fs = new FileStream(fpath, FileMode.Create))
                    {
                        // serialize
                        m_Serializer.Serialize(fs, uviewconfig);
                        // Flush(true) pushes the data through the OS cache to disk before the using
                        // block closes the stream.
                        fs.Flush(true);
                    }
                }
                catch (IOException ex)
                {
                    // IOException covers cases such as the file being held by another process.
                    // These failures are logged and retried rather than returned at once.
                    Console.WriteLine(ex);
                    retrycnt++;

                    if(retrycnt>5)
                    {
                        return(-1);
                    }
                    
                    // give some time for retry
                    System.Threading.Thread.Sleep(100);

                    // Continue restarts the loop, which opens a fresh stream and serializes again
                    // from the start.
                    continue;
                }
                catch (Exception ex)
                {
                    // Exceptions other than IOException are not retried. Examples are
                    // UnauthorizedAccessException for denied access, or the
                    // InvalidOperationException that XmlSerializer throws when it cannot write the
                    // object. Such an exception is printed and the method returns -1.
                    Console.WriteLine("--------- Outer Exception Data ---------");
                    WriteExceptionInfo(ex);

                    // XmlSerializer usually puts the underlying cause in InnerException, so the
                    // first inner exception is printed as well.
                    Exception innerEx = ex.InnerException;
                    if (innerEx != null)
                    {
                        Console.WriteLine("--------- Inner Exception Data ---------");
                        WriteExceptionInfo(innerEx);
                        innerEx = innerEx.InnerException;
                    }
                    return (-1);
                }
                // Reached only when serialization finished without an exception; leaving the loop
                // returns retval, which is 0.
                break;
            }
            return (retval);
        }

        /// <summary>
        /// Loads the configuration from the specified xml file name.
        /// </summary>
        public static int Load(string fpath, ref UViewConfigDef.UViewConfig uviewconfig)
        {
            int retrycnt = 0;
            int retval = 0;

            // doesn't exist, return
            if (System.IO.File.Exists(fpath) == false)
            {
                // A missing file counts as success. The method returns 0 and leaves uviewconfig
                // exactly as the caller passed it, so the return value does not tell a missing
                // file apart from a loaded one.
                return (0);  // no problem, no file
            }

            while (true)
            {
                try
                {
                    // If the file disappears after the Exists check, FileMode.Open throws
                    // FileNotFoundException, which is an IOException. That case therefore goes
                    // through the retry path and ends with -1 after six attempts.
                    using (FileStream fs = new FileStream(fpath, FileMode.Open))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // With DTDs prohibited, a document containing a DOCTYPE makes the reader
                        // throw. The general catch reports that as -1. With the resolver null, the
                        // reader does not fetch external resources.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;

                        // deserialize
                        using (XmlReader reader = XmlReader.Create(fs, settings))
                        {
                            // Uviewconfig is replaced only when Deserialize returns; if it throws,
                            // the caller's object is left unchanged. The new object is built
                            // through the parameterless constructor, so elements missing from the
                            // file keep their Reset defaults.
                            uviewconfig = (UViewConfigDef.UViewConfig) m_Serializer.Deserialize(reader);
                        }

                        fs.Close();
                    }
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    retrycnt++;

                    if (retrycnt > 5)
                    {
                        return (-1);
                    }

                    // give some time for retry
                    System.Threading.Thread.Sleep(100);

                    continue;
                }
                catch (Exception ex)
                {
                    // Malformed XML arrives here as an InvalidOperationException from
                    // XmlSerializer, with the XmlException as its inner exception. It is not
                    // retried.
                    Console.WriteLine("--------- Outer Exception Data ---------");
                    WriteExceptionInfo(ex);

                    Exception innerEx = ex.InnerException;
                    if (innerEx != null)
                    {
                        Console.WriteLine("--------- Inner Exception Data ---------");
                        WriteExceptionInfo(innerEx);
                        innerEx = innerEx.InnerException;
                    }
                    return (-1);
                }
                break;
            }
            return (retval);
        }

        // prints some known exception diagnostic information
        public static void WriteExceptionInfo(Exception ex)
        {
            // the Message is the main debugging information
            Console.WriteLine("Message: {0}", ex.Message);
            // Console.WriteLine prints a null Source, StackTrace or TargetSite as empty text,
            // which happens for an exception that was never thrown.
            Console.WriteLine("Exception Type: {0}", ex.GetType().FullName);
            Console.WriteLine("Source: {0}", ex.Source);
            Console.WriteLine("StrackTrace: {0}", ex.StackTrace);
            Console.WriteLine("TargetSite: {0}", ex.TargetSite);
        }

        /// <summary>
        /// Builds a sample configuration, writes it to a fixed file path, then loads that file into
        /// a second object. Its only effects are the file and the console output.
        /// </summary>
        public static void Test()
        {
            string cfgpath = "c:\\Temp\\test.RxConfig";

            UViewConfigDef.UViewConfig uviewcfg = new UViewConfigDef.UViewConfig();

            // power chart list
            UViewConfigDef.PowerChart powerchart = new UViewConfigDef.PowerChart();
            // Three power charts follow, for L1, L2 and L3, each with four strings kept in
            // insertion order.
            powerchart.name = "1";
            powerchart.title = "1";
            powerchart.AddChart("L1 KVA Avg");
            powerchart.AddChart("L1 KW Avg");
            powerchart.AddChart("L1 KVAR Avg");
            powerchart.AddChart("L1 PF");
            uviewcfg.AddPowerChart(powerchart);

            powerchart = new UViewConfigDef.PowerChart();
            powerchart.name = "2";
            powerchart.title = "2";
            powerchart.AddChart("L2 KVA Avg");
            powerchart.AddChart("L2 KW Avg");
            powerchart.AddChart("L2 KVAR Avg");
            powerchart.AddChart("L2 PF");
            uviewcfg.AddPowerChart(powerchart);

            powerchart = new UViewConfigDef.PowerChart();
            powerchart.name = "3";
            powerchart.title = "3";
            powerchart.AddChart("L3 KVA Avg");
            powerchart.AddChart("L3 KW Avg");
            powerchart.AddChart("L3 KVAR Avg");
            powerchart.AddChart("L3 PF");
            uviewcfg.AddPowerChart(powerchart);

            // wave shape page 1
            UViewConfigDef.WaveshapePage waveshapepage = new UViewConfigDef.WaveshapePage();
            waveshapepage.name = "1";
            waveshapepage.title = "1";

            // Channel numbers are plain integers here; nothing checks them against a device.
            UViewConfigDef.WaveshapeChart waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "RMS";
            waveshapechart.AddVChan(1);
            waveshapechart.AddVChan(2);
            waveshapechart.AddVChan(5);

            waveshapepage.AddChart(waveshapechart);

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "RMS";
            waveshapechart.AddCChan(1);
            waveshapechart.AddCChan(2);
            waveshapechart.AddCChan(3);

            waveshapepage.AddChart(waveshapechart);

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "RMS Deviation";
            waveshapechart.AddVChan(1);
            waveshapechart.AddVChan(2);
            waveshapechart.AddVChan(5);

            waveshapepage.AddChart(waveshapechart);
            uviewcfg.AddWaveshapePage(waveshapepage);

            // wave shape page 2
            waveshapepage = new UViewConfigDef.WaveshapePage();
            waveshapepage.name = "2";
            waveshapepage.title = "2";

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "Total KVA";

            waveshapepage.AddChart(waveshapechart);

            waveshapechart.content = "Total KW";

            waveshapepage.AddChart(waveshapechart);

            waveshapechart.content = "Total KVAR";

            waveshapepage.AddChart(waveshapechart);

            waveshapechart.content = "Total PF";
            
            waveshapepage.AddChart(waveshapechart);

            uviewcfg.AddWaveshapePage(waveshapepage);

            // wave shape page 3
            waveshapepage = new UViewConfigDef.WaveshapePage();
            waveshapepage.name = "3";
            waveshapepage.title = "3";

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "Wave Shape";

            waveshapechart.AddVChan(4);
            waveshapechart.AddVChan(7);
            waveshapechart.AddVChan(9);
            waveshapechart.AddCChan(1);
            waveshapechart.AddCChan(2);
            waveshapechart.AddCChan(3);

            waveshapepage.AddChart(waveshapechart);

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "KVA";

            waveshapechart.AddPowChan(1);
            waveshapechart.AddPowChan(2);
            waveshapechart.AddPowChan(3);

            waveshapepage.AddChart(waveshapechart);

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "KW";

            waveshapechart.AddPowChan(1);
            waveshapechart.AddPowChan(2);
            waveshapechart.AddPowChan(3);

            waveshapepage.AddChart(waveshapechart);

            waveshapechart = new UViewConfigDef.WaveshapeChart();
            waveshapechart.content = "KVAR";

            waveshapechart.AddPowChan(1);
            waveshapechart.AddPowChan(2);
            waveshapechart.AddPowChan(3);

            waveshapepage.AddChart(waveshapechart);

            uviewcfg.AddWaveshapePage(waveshapepage);

            // RegionColorList
            ColorRegionListManager cr_manager = new ColorRegionListManager(uviewcfg.colorregionlist);

            // GetNew comes from the manager built on the config's colorregionlist and returns a
            // region for the given chart id. The code then sets that region's fields directly.
            UViewConfigDef.ColorRegion region = cr_manager.GetNew(RegionsFile.ChartID.WC_ACFreq);
            region.enable = true;
            region.name = "AC Freq";
            region.orderidx = 0;
            region.xmin = 0;
            region.xmax = 0;
            region.ymin = 55;
            region.ymax = 65;
            region.color = 0;

            region = cr_manager.GetNew(RegionsFile.ChartID.WC_RMS);
            region.enable = true;
            region.name = "RMS";
            region.orderidx = 1;
            region.xmin = 0;
            region.xmax = 0;
            region.ymin = 110;
            region.ymax = 150;

            region.color = 0;

            // Save followed by Load into a fresh UViewConfig runs the full round trip. Uviewcfg1
            // starts with Reset defaults and is replaced only if the load succeeds.
            UViewConfigFile.Save(cfgpath, uviewcfg);

            UViewConfigDef.UViewConfig uviewcfg1 = new UViewConfigDef.UViewConfig();

            UViewConfigFile.Load(cfgpath, ref uviewcfg1);
        }
    }
}
