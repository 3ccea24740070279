using System;
using System.Collections.Generic;

namespace QUARONIX.Components
{
	public static class Svn
	{
		/// <summary>
		/// Kept as two literals so the checked-in source does not hold a keyword that Subversion
		/// would expand.
		/// </summary>
		private const string SVN_IDTAG = "$" + "Id$";  // To not have SVN replace this, explode the tag out at run-time

		public static string SvnIdTag
		{
			get { return SVN_IDTAG; }
		}

		// First part of subversion tag. This isn't a valid tag but will be matched.
		private const string SVN_TAG_OPEN = "$" + "Id";

		// Close of subversion tag. Not included, because $Id$ would be an valid subversion keyword.
		private const string SVN_TAG_CLOSE = "$";
		/// <summary>
		/// Splits off an SVN Keyword tag
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		public static string DisableSvnId(string line)
		{
			// Check for the start of an $Id line
			int idStart = line.IndexOf(SVN_TAG_OPEN);

			// if found, remove the trailing $
			if (idStart >= 0)
			{
				// Get the end and start indexes
				int idEnd = line.LastIndexOf(SVN_TAG_CLOSE);
				
				// Check for the trailing $ on the line
				if (idEnd != idStart)
				{ line = line.Remove(idEnd); }
			}

			// Everything from the last '$' onward is dropped, so "$Id: x 5 $" becomes "$Id: x 5 ",
			// which SVN no longer matches as a keyword.
			return line;
		}

	}
}
