using System;
using System.Collections.Generic;

namespace Syvidex.Data {
    /// <summary>
    /// Holds connection settings as key/value pairs in a ParamList rendered as "key=value;" pairs.
    /// </summary>
    [Obsolete("Use System.Data.SqlClient.SqlConnectionStringBuilder()")]
    public class SqlConnectionParameters {

        #region Private Implementation

        ParamList fields;

        public SqlConnectionParameters() {
            this.fields = new ParamList();
            this.fields.FieldSeparator = "=";
            this.fields.LineSeparator = ";";
            // Integrated security is the default; setting User to a non-empty value switches it
            // off.
            Server = "";
            Database = "";
            IntegratedSecurity = true;
        }

        public SqlConnectionParameters(string server, string database)
         : this() {
            Server = server;
            Database = database;
        }

        public SqlConnectionParameters(string server, string database, string user, string password)
         : this() {
            Server = server;
            Database = database;
            User = user;
            Password = password;
        }

        public string GetConnectionString() {
            return fields.ToString();
        }

        #endregion

        public override string ToString() {
            // Renders "server\database", or just the database name when Server is empty.
            var slash = this.fields["Server"] == "" ? "" : "\\";

            return this.fields["Server"] + slash + this.fields["Database"];
        }

        /// <summary>
        /// Gets the underlying parameter list.
        /// </summary>
        public ParamList Fields {
            get { return this.fields; }
        }

        /// <summary>
        /// Gets or sets the name of the database server.
        /// </summary>
        public string Server {
            get { return this.fields["Server"]; }
            set { this.fields["Server"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        public string Database {
            get { return this.fields["Database"]; }
            set { this.fields["Database"] = value; }
        }

        /// <summary>
        /// Gets or sets the username of user.
        /// </summary>
        public string User {
            get { return this.fields["User"]; }
            // An empty user name turns integrated security back on, which also removes User and
            // Password from the list. Set Password after User, or it may be dropped.
            set { this.fields["User"] = value; this.IntegratedSecurity = value == ""; }
        }

        /// <summary>
        /// Gets or sets the password of user.
        /// </summary>
        public string Password {
            get { return this.fields["Password"]; }
            set { this.fields["Password"] = value; }
        }

        /// <summary>
        /// Specifies wether integrated secure should be used for connecting,
        /// </summary>
        public bool IntegratedSecurity {
            get { return this.fields["Integrated Security"] == "SSPI"; }
            // Enabling it removes any stored User and Password. Disabling it only removes the flag
            // and leaves the credentials to be set separately.
            set { 
                if (value) { 
                    this.fields["Integrated Security"] = "SSPI";
                    this.fields.Remove("User");
                    this.fields.Remove("Password"); 
                } else {
                    this.fields.Remove("Integrated Security");
                } 
            }
        }

    }
}
