/*
 * Reads integer settings from appSettings, returning 0 instead of throwing when a key is missing
 * or its value is not an integer.
 */
using System;
using System.Configuration;

namespace Model.Concrete
{
    public class SConfiguration
    {
        public static int ReadAsInt(string key)
        {
            int value = 0;
            try
            {
                // int.Parse throws on a missing key (null) or on text such as "abc" or "12.5"; the
                // catch logs the key and leaves value at 0.
                value = int.Parse(ConfigurationManager.AppSettings[key]);
            }catch(Exception fe)
            {
                Console.WriteLine("Key Not Fount: {0}",key);
                Console.WriteLine("************************");
                Console.WriteLine(fe.ToString());
                Console.WriteLine("************************");
            }
            return value;
        }
    }
}
