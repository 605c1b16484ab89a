/*
 * Returns a snapshot of the active RAS connections by calling RasEnumConnections into an array of
 * RASCONN entries and wrapping each filled entry in a RasConnection. The first pass offers room
 * for one entry. When the call fails with ERROR_BUFFER_TOO_SMALL, the loop retries with the count
 * the failed call left in size. Any other error propagates.
 */
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	public abstract class RasConnectionEnumerator
	{
            public static RasConnection[] GetConnections() 
            {
                // With no connections this empty array is returned, so callers always get an array
                // and never null.
                RasConnection[] conns = new RasConnection[0];
                int size = 1;
                do 
                {
                    try 
                    {
                        RASCONN[] rasconns = new RASCONN[size];
                        // Byte length of the whole buffer, passed in and out by reference.
                        int rasconnsize = Marshal.SizeOf(typeof(RASCONN)) * size;
                        
                        for (int i = 0; i < rasconns.Length; i++) 
                        {
                            // Every entry's dwSize is set, not only the first, because the API
                            // reads it to check the structure layout it was handed.
                            rasconns[i].dwSize = Marshal.SizeOf(typeof(RASCONN));
                        }

                        // size is written through the out parameter before RasCheck throws, so on
                        // the buffer-too-small path the next pass allocates that many entries.
                        Ras.RasCheck(Ras.RasEnumConnections(rasconns, ref rasconnsize, out size));                      
                        if (size > 0) 
                        {
                            conns = new RasConnection[size];
                            for (int i = 0; i < size; i++) {
                                conns[i] = new RasConnection(rasconns[i]);
                            }
                        } 
                        break;
                    } 
                    catch (RasException re)
                    {
                        // Only the buffer-too-small code is swallowed; any other RAS error leaves
                        // the method.
                        if (re.ErrorCode != (uint)RasError.ERROR_BUFFER_TOO_SMALL) throw;
                        // loop because buffer was too small
                    }
                } 
                while(true);
                return conns;
            }

    }
}
