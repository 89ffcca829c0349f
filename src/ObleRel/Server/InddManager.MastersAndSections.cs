/*
 * Applies master spreads to pages of an InDesign document, finds a master spread by name, and
 * appends pages with their own numbering sections, all through COM interop on a document the
 * caller passes in. ApplyMaster walks a master's chain of AppliedMaster links down to its root
 * and, on request, hangs the page's previous master under that root. Each page added here copies
 * its settings from page 1 through ImportInformationFromPage. COM objects fetched along the way
 * are freed with Marshal.FinalReleaseComObject, while a master returned by GetMasterFromName is
 * left for the caller.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Xml.Serialization;
using InDesign;
using NLog;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace ObleRel.Server
{
	public static partial class InddManager
	{
		#region Public Methods

		/// <summary>
		/// Apply a master to a page of the InDesign document.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="masterToApply"></param>
		/// <param name="pageNumber"></param>
		/// <param name="keepAppliedMaster"></param>
		public static void ApplyMaster(Document document, MasterSpread masterToApply, int pageNumber = 0, bool keepAppliedMaster = false)
		{
			// Filled only when keepAppliedMaster is true. In the all-pages loop it is reset for
			// each page so that one page's previous master is never carried to the next.
			MasterSpread masterApplied = null;

			if (masterToApply != null)
			{
				// A page number of 0 means every page. InDesign collections start at 1, so the
				// loop runs from 1 to Count inclusive.
				if (pageNumber.Equals(0))
				{
					int count = document.Pages.Count;
					for (var x = 1; x <= count; x++)
					{
						masterApplied = null;
						if (keepAppliedMaster)
							masterApplied = document.Pages[x].AppliedMaster;

                        // ReSharper disable once PossibleNullReferenceException
                        document.Pages[x].AppliedMaster = masterToApply;
						var master = masterToApply;

						// Follows AppliedMaster links down to the last master in the chain, so the
						// previous master is attached below everything masterToApply already
						// inherits.
						while (master.AppliedMaster != null)
							master = master.AppliedMaster;

						try
						{
							// When masterApplied is null, this sets null on a root that already
							// has no parent. A refusal from InDesign is logged at info level and
							// not rethrown, so the remaining pages are still processed.
							master.AppliedMaster = masterApplied;
						}
						catch (Exception exception)
						{
							_log.InfoException(string.Format("The master {0} is already applied", masterApplied != null ? masterApplied.Name : string.Empty),exception);
						}
						// masterToApply itself is kept for the next pages.
						if ((object)master != (object)masterToApply)
							Marshal.FinalReleaseComObject(master);

						if (masterApplied != null)
							Marshal.FinalReleaseComObject(masterApplied);
					}
					return;
				}
				// Single-page path. The root is linked to the previous master, and both are
				// released, only when that previous master was kept.
				if (keepAppliedMaster)
					masterApplied = document.Pages[pageNumber].AppliedMaster;
                // ReSharper disable once PossibleNullReferenceException
                document.Pages[pageNumber].AppliedMaster = masterToApply;
				var masterfromPage = masterToApply;
				while (masterfromPage.AppliedMaster != null)
					masterfromPage = masterfromPage.AppliedMaster;

				if (masterApplied != null)
				{
					try
					{
						masterfromPage.AppliedMaster = masterApplied;
					}
					catch (Exception exception)
					{
						_log.InfoException(string.Format("The master {0} is already applied", masterApplied.Name),exception);
					}
					Marshal.FinalReleaseComObject(masterfromPage);
					Marshal.FinalReleaseComObject(masterApplied);
				}
			}
		}



		/// <summary>
		/// Get the master from its name.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="masterName"></param>
		/// <returns></returns>
		public static MasterSpread GetMasterFromName(Document document, string masterName)
		{
			// This is a linear search with an exact, case-sensitive name match. The collection is
			// released on both exit paths, and null is returned when no master matches.
			var mastersSpreads = document.MasterSpreads;
			int count = mastersSpreads.Count;
			for (int i = 1; i <= count; i++)
			{
				MasterSpread masterSpread = mastersSpreads[i];
				if (masterSpread.Name.Equals(masterName))
				{
					Marshal.FinalReleaseComObject(mastersSpreads);
					return masterSpread;
				}
			}
			Marshal.FinalReleaseComObject(mastersSpreads);
			return null;
		}

		/// <summary>
		/// Create page and apply section
		/// </summary>
		/// <param name="document"></param>
		/// <param name="pages"></param>
		public static void CreatePageWithSection(Document document, int[] pages)
		{
			// The pages array lists the wanted page numbers in order, and its first entry numbers
			// the page already in the document. For example, with [5,6,9] the start page becomes 5
			// and numberPage becomes 6. The 6 matches, so a page is added and numberPage becomes
			// 7. The 9 does not match 7, so a page is added with a section starting at 9, and
			// numberPage becomes 10. An empty array does nothing.
			var numberPage = 1;
			for (int i = 0; i < pages.Length; i++)
			{
				if (i == 0)
				{
                    document.DocumentPreferences.StartPageNumber = pages[i];
					numberPage = pages[i]+1;
				}
				else
				{
					if (pages[i] == numberPage)
					{
						var addedPage = document.Pages.Add(idLocationOptions.idUnknown, Type.Missing);
						ImportInformationFromPage(addedPage, document.Pages[1]);
						numberPage++;
						Marshal.FinalReleaseComObject(addedPage);
					}
					else
					{
						numberPage = pages[i];
						var addedPage = document.Pages.Add(idLocationOptions.idUnknown, Type.Missing);
						ImportInformationFromPage(addedPage, document.Pages[1]);
						var section = document.Sections.Add(Type.Missing);
						section.ContinueNumbering = false;
						section.PageNumberStart = numberPage;
						numberPage++;
						Marshal.FinalReleaseComObject(section);
						Marshal.FinalReleaseComObject(addedPage);
					}
				}
			}
		}


		/// <summary>
		/// Création de la page et de la section
		/// </summary>
		/// <param name="document"></param>
		/// <param name="pageNumber"></param>
		/// <param name="prefix"></param>
		public static void CreatePageWithSection(Document document, int pageNumber, string prefix, bool keepPreviousPage =true)
		{
			// The first iteration adds a page only when keepPreviousPage is true, then opens a
			// section numbered from 1 with the given prefix. When keepPreviousPage is false,
			// pageNumber minus one pages are added. A value of zero or less does nothing.
			for (int i = 0; i < pageNumber; i++)
			{
				if (i.Equals(0))
				{
				    if (keepPreviousPage)
				    {
                        var addedPage = document.Pages.Add(idLocationOptions.idUnknown, Type.Missing);
                        ImportInformationFromPage(addedPage, document.Pages[1]);
                        Marshal.FinalReleaseComObject(addedPage);				        
				    }

					var section = document.Sections.Add(Type.Missing);
					section.ContinueNumbering = false;
					section.PageNumberStart = 1;
					section.SectionPrefix = prefix;

					Marshal.FinalReleaseComObject(section);
				}
				else
				{
					var addedPage = document.Pages.Add(idLocationOptions.idUnknown, Type.Missing);
					ImportInformationFromPage(addedPage, document.Pages[1]);

					Marshal.FinalReleaseComObject(addedPage);
				}
			}
		}

		#endregion
	}
}
