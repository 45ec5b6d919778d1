/*
 * Keeps an INI-style settings file in memory as an ordered list of named sections, each a
 * collection of variables, and writes the whole thing back to disk. The constructor parses the
 * file once. After that, base-class reads and writes go through a case-insensitive section lookup.
 * Additions through WriteValue or a section's Add call ValueChanged, which restarts a two-second
 * timer when AutoSave is on, so a burst of edits ends in a single Save on the timer's thread.
 * Dispose stops the timer and saves one last time if loading finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Timers;

namespace Syvidex.IO
{
	public class ConfigurationFile : BaseIniFile, IDisposable
	{
		#region SectionCollection
		/// <summary>
		/// Section list owned by one file. Names are matched with an ordinal ignore-case
		/// comparison, so "Main" and "MAIN" resolve to the same Section, and Save writes sections
		/// in order of first appearance.
		/// </summary>
		private class SectionCollection : List<Section>
		{
			private ConfigurationFile file;

			public SectionCollection(ConfigurationFile file)
			{
				this.file = file;
			}

			/// <summary>
			/// Linear scan that returns -1 when the name is absent; GetSection turns that into
			/// null.
			/// </summary>
			private int IndexOf(string name)
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].Name.Equals(name, StringComparison.OrdinalIgnoreCase))
						return i;
				}

				return -1;
			}

			public Section GetSection(string name)
			{
				int index = IndexOf(name);

				if (index > -1)
				{
					return this[index];
				} 
				else
					return null;
			}

			/// <summary>
			/// Get-or-create: a repeated name returns the existing section, so duplicate headers in
			/// a file merge their variables into one section. Creating a section here does not call
			/// ValueChanged.
			/// </summary>
			public Section AddSection(string name)
			{
				Section section = GetSection(name);

				if (section == null)
				{
					section = new Section(file, name);
					this.Add(section);
				}

				return section;
			}
		}
		#endregion

		#region Section
		/// <summary>
		/// Variable collection tied back to its owning file so that additions can schedule an
		/// autosave.
		/// </summary>
		private class Section : VariableCollection
		{
			private ConfigurationFile file;

			public Section(ConfigurationFile file, string name)
			{
				this.file = file;
				base.Name = name;
			}

			#region Overridded Methods
			/// <summary>
			/// Each Variable added through this overload schedules an autosave through the owning
			/// file. While the constructor is loading, ValueChanged does nothing because
			/// isInitialized is still false.
			/// </summary>
			public override void Add(Variable item)
			{
				base.Add(item);
				file.ValueChanged();
			}
			#endregion

			/// <summary>
			/// Redeclares Name with only a getter, so the name cannot be reassigned through a
			/// Section reference; the base setter is used once, in the constructor.
			/// </summary>
			public new string Name
			{
				get
				{
					return base.Name;
				}
			}
		}
		#endregion

		/// <summary>
		/// Debounce interval of 2 * 1000 ms = 2 seconds after the last change. Save stops the
		/// timer, so it fires at most once per burst of edits.
		/// </summary>
		private Timer timer = new Timer(2 * 1000);
		/// <summary>
		/// Set only when the constructor runs to the end. It gates autosave in ValueChanged and the
		/// final save in Dispose, so an existing file that failed to load is not rewritten by
		/// either of them.
		/// </summary>
		private bool isInitialized = false;
		private string path;
		private Encoding encoding;
		private SectionCollection sections;

		#region Overridded Methods

		/// <summary>
		/// Returns each variable in its ToString(true) form, the same text Save writes. An unknown
		/// section gives an empty array.
		/// </summary>
		public override string[] ReadSection(string sectionName)
		{
            Section section = sections.GetSection(sectionName);

			if (section != null)
			{
                List<string> values = new List<string>();

                foreach (Variable item in section)
                    values.Add(item.ToString(true));

                return values.ToArray();
			} 
			else
				return new string[0];
		}

		public override string[] ReadSections()
		{
            List<string> values = new List<string>();

            foreach (Section section in sections)
                values.Add(section.Name);

            return values.ToArray();
		}

        /// <summary>
        /// Falls back to defaultValue both when the section is missing and when GetValue yields
        /// null.
        /// </summary>
        protected override object ReadValue(string sectionName, string valueName, object defaultValue)
		{
            Section section = sections.GetSection(sectionName);

			if (section != null)
			{
                object value = section.GetValue(valueName);

                if (value != null)
                {
                    return value;
                }
                else
                    return defaultValue;
			} 
			else
                return defaultValue;
		}

		public override string[] ReadValueNames(string sectionName)
		{
            Section section = sections.GetSection(sectionName);

            if (section != null)
			{
                List<string> values = new List<string>();

                foreach (Variable item in section)
                    values.Add(item.Name);

                return values.ToArray();
			} 
			else
				return new string[0];
		}

        /// <summary>
        /// Creates the section on its first write, then calls ValueChanged here as well.
        /// </summary>
        protected override void WriteValue(string sectionName, string valueName, object value)
		{
			sections.AddSection(sectionName).Add(valueName, value);
			ValueChanged();
		}
		#endregion

		/// <summary>
		/// System.Timers raises Elapsed on a thread-pool thread. A failing Save is swallowed, so
		/// the callback never throws.
		/// </summary>
		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				Save();
			} 
			catch
			{
				/* Catch any exception and ignore. Don't crash the system for this */
			}
		}

        public ConfigurationFile(string path, Encoding encoding)
		{
			this.sections = new SectionCollection(this);
			this.path = path;
			this.encoding = encoding;
			this.timer.Elapsed += new ElapsedEventHandler(TimerElapsed);

			try
			{
                // A missing or unreadable file throws here and is handled by the catch below.
                string[] lines = File.ReadAllLines(path, encoding);
				Section section = null;

				foreach (string l in lines)
				{
		            // Only leading whitespace is removed. Lines that are blank or start with ';'
		            // are skipped as comments.
		            string line = l.TrimStart();

		            if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(";"))
	                {
		                if (line.StartsWith("["))
	                    {
		                   	// For "[Main]" the ']' is at index 5, giving Substring(1, 4) = "Main".
		                   	// "[]" yields an empty name. A header without ']' is ignored, and the
		                   	// previous section stays current.
		                   	int index = line.IndexOf("]");

		                    if (index > 0)
		                        section = this.sections.AddSection(line.Substring(1, index - 1));
	                    }
	                    else if (section != null)
						{
		                    // ExtractToken receives line by reference. Its result, right-trimmed,
		                    // becomes the variable name, and whatever remains in line is stored as
		                    // the value. Lines that come before the first valid header never reach
		                    // this point.
		                    string variablename = Function.ExtractToken(ref line, '=').TrimEnd();
			                section.Add(variablename, line);
		            	}
	                }
	            }
			}
			catch
			{
				/* Catch any exception and ignore. Don't crash the system for this */
				if (File.Exists(path))
					return;
			}

			// Reached when parsing succeeded or when the file does not exist yet. If reading threw
			// for an existing file, the constructor already returned, leaving this flag false.
			this.isInitialized = true;
		}

		public ConfigurationFile(string path)
			: this(path, Encoding.UTF8)
		{
		}

		/// <summary>
		/// Stop followed by Start resets the interval, so each change pushes the save another two
		/// seconds out.
		/// </summary>
		private void ValueChanged()
		{
			if (isInitialized && this.AutoSave)
			{
				this.timer.Stop();
				this.timer.Start();
			}
		}

		/// <summary>
		/// Rewrites the whole file from memory (append is false): a header comment line, then for
		/// each section a blank line, its [name] and one line per variable. Comments and layout
		/// from the loaded file are not kept. The timer is stopped first so a pending autosave does
		/// not repeat this work.
		/// </summary>
		public void Save()
		{
			this.timer.Stop();

            using (StreamWriter sw = new StreamWriter(this.path, false, encoding))
			{
				sw.WriteLine("; THIS IS AN AUTOGENERATED CONFIGURATION FILE. CHANGES TO THIS FILE MAY CAUSE INCORRECT APPLICATION BEHAVIOR.");

				foreach (Section section in this.sections)
				{
					sw.WriteLine();
					sw.WriteLine("[{0}]", section.Name);

					foreach (Variable item in section)
						sw.WriteLine(item.ToString(true));
				}
			}
		}

        public bool AutoSave { get; set; }

        public override IVariableCollection GetSection(string sectionName)
        {
            return sections.GetSection(sectionName);
        }

        /// <summary>
        /// With create true, an absent section is added empty without calling ValueChanged, so it
        /// reaches disk only with the next save.
        /// </summary>
        public IVariableCollection GetSection(string sectionName, bool create)
        {
            if (create)
                return sections.AddSection(sectionName);
            else
                return sections.GetSection(sectionName);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the timer before the final Save so no autosave runs afterwards. Nothing happens
        /// when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
                if (this.isInitialized)
                    this.Save();
            }
        }

        #endregion
    }
}
