/*
 * User account with a helper that hashes text to MD5 hex and a copy method that updates name,
 * password, type and the linked personal details.
 */
using System.Security.Cryptography;
using System.Text;

namespace Model.Entities
{
    public class User
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public virtual int PersonalInformationId { get; set; }
        public virtual PersonalInformation PersonalInformation { get; set; }
        public UserType UserType { get; set; }
        /// <summary>
        /// Returns 32 lowercase hex characters. The input is ASCII-encoded, so characters outside
        /// ASCII become '?' before hashing. The Password property is neither read nor set here.
        /// </summary>
        public string GetPasswordInMD5(string password)
        {
            MD5 md5 = MD5.Create();
            ASCIIEncoding encoding = new ASCIIEncoding();
            StringBuilder sb = new StringBuilder();
            byte[] hash = md5.ComputeHash(encoding.GetBytes(password));
            for (int i = 0; i < hash.Length; i++) sb.AppendFormat("{0:x2}", hash[i]);
            return sb.ToString();
        }

        public void setDataFrom(User user)
        {
            if (user != null)
            {
                this.Name = user.Name;
                this.Password = user.Password;
                this.UserType = user.UserType;
                // Personal details are copied only when both sides have them, and a missing local
                // record is not created. UserId and PersonalInformationId stay unchanged.
                if (this.PersonalInformation != null && user.PersonalInformation != null)
                {
                    this.PersonalInformation.setDataFrom(user.PersonalInformation);
                }
            }
        }
    }
}
