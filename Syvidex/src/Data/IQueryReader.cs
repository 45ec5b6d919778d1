/*
 * Row-by-row reader with named, typed access via IVariables. It is disposable and can fill a
 * DataTable.
 */
using System;
using System.Data;

namespace Syvidex.Data
{
	public interface IQueryReader : IDisposable, IVariables
	{
		bool Read();
		void Fill(DataTable table);
	}
}
