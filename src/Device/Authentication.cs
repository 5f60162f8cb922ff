using System;
using System.Security.Cryptography;
using System.Text;

namespace Skeleton.Mobile.Framework.Device
{
    /// <summary>
    /// Makes the Hash that each web service request carries from the app's secret.
    /// </summary>
    public class Authentication
    {
        public string Secret { get; set; }

        public string GetKey(string operation)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(operation)));
            }
        }
    }
}
