using System;
using System.Text;

namespace CalneZa
{
    /// <summary>
    /// The signed-in user. Only the email and the token can outlive the session, and only with
    /// Remember me; the password never does.
    /// </summary>
    class Credentials
    {
        internal static Credentials Instance = new Credentials();

        internal string Email { get; set; }
        internal string Pass { get; set; }
        internal string Token { get; set; }

        internal bool Authenticated
        {
            get { return !string.IsNullOrEmpty(Token); }
        }

        /// <summary>
        /// The text kept in Options.HashParam: empty unless Remember me is on.
        /// </summary>
        internal string Encode()
        {
            if (!Options.Instance.RememberMe) return string.Empty;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Email + "\n" + Token));
        }

        /// <summary>
        /// Reads back what Encode gave; an empty text leaves nobody signed in.
        /// </summary>
        internal void Decode(string hash)
        {
            Email = Pass = Token = string.Empty;
            if (string.IsNullOrEmpty(hash)) return;
            string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(hash)).Split('\n');
            Email = parts[0];
            Token = parts.Length > 1 ? parts[1] : string.Empty;
        }
    }
}
