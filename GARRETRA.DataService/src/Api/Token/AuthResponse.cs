/*
 * Token string plus an Expires time that may be null.
 */
using System;

namespace GARRETRA.DataService.Api.Token
{
    public class AuthResponse
    {
        public string Token { get; set; }

        public DateTime? Expires { get; set; }
    }
}
