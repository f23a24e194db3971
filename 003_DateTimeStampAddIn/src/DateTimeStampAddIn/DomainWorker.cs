/*
 * Looks up the current Windows user in Active Directory and exposes their full name, display name
 * and account name. It also provides helpers that flatten multi-valued directory attributes into
 * "; "-separated text. ADGetData first asks a worker thread for the domain controller's DNS host
 * name from rootDSE, waiting at most two seconds. It then resolves that name to an IP address to
 * use as the LDAP search base and searches by account name. The helpers report failures as
 * "(error) " text instead of throwing.
 */
using System;
using DS = System.DirectoryServices;
using System.Net;

namespace DateTimeStampAddIn
{
	/// <summary>
	/// This class examines the active directory to determine person information
	/// </summary>
	internal class DomainWorker
	{
    /// <summary>
    /// FullName and DisplayName stay null unless ADGetData's directory search succeeds, because
    /// every failure there is swallowed.
    /// </summary>
    private string m_sFullName = null;
		private string m_sDisplayName = null;
		private string m_sUserName = null;

		private string sDomain = System.Environment.UserDomainName;
		private string sADHost = null;

		public string FullName{get{return m_sFullName;}}
		public string DisplayName{get{return m_sDisplayName;}}
		public string UserName{get{return m_sUserName;}}

		public void ADGetData()
		{
			//Examine Active directory entry for this user

			pstring myADHost=new pstring();
			myADHost.s="";
			// The rootDSE query runs on its own thread so a slow or unreachable directory holds
			// ADGetData up for no more than the 2000 ms wait; if the thread does not report in
			// time, the holder keeps "".
			System.Threading.Thread sadH=new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.thADGetData));
			System.Threading.EventWaitHandle ewh=new System.Threading.AutoResetEvent(false);
			sadH.Start(new object[]{ewh, myADHost});
			ewh.WaitOne(2000, true);
			try{sadH.Abort();}
			catch{}

			string sTmp=sADHost;
		
			string sNBioBl=myADHost.s;
			if(sNBioBl!="")
			{
				// Prefers an IP address. If the full DNS name won't resolve, it retries with the
				// first label, so "dc1.corp.local" becomes "dc1". If that lookup also fails, the
				// short name itself is kept.
				try{sNBioBl=System.Net.Dns.GetHostEntry(sNBioBl).AddressList[0].ToString();}
				catch
				{
					try
					{
						sNBioBl=sNBioBl.Split('.')[0];
						sNBioBl=System.Net.Dns.GetHostEntry(sNBioBl).AddressList[0].ToString();
					}
					catch{}
				}
			}

			string sSearchBase;
			// The search base falls back from the resolved host, to sADHost, to the user's domain
			// name.
			if(sNBioBl=="")
				if(!string.IsNullOrEmpty(sTmp))sSearchBase=sTmp;
				else sSearchBase = sDomain;
			else sSearchBase=sNBioBl;

			try 
			{
				DS.DirectoryEntry myDirectoryObject = new DS.DirectoryEntry("LDAP://" + sSearchBase);
		
				this.m_sUserName = System.Environment.GetEnvironmentVariable("USERNAME");
		
				DS.DirectorySearcher mySearcher = new DS.DirectorySearcher (myDirectoryObject);
				string sSearchString = this.m_sUserName;
        // The account name comes from USERNAME and is escaped so characters such as "*" or "("
        // cannot change the filter.
        mySearcher.Filter = "(&(objectClass=user)(samaccountname=" + DomainWorker.EscapeLDAPFilterValue(sSearchString) + "))";
				mySearcher.PropertiesToLoad.Add("givenName");
				mySearcher.PropertiesToLoad.Add("initials");
				mySearcher.PropertiesToLoad.Add("sn");
				mySearcher.PropertiesToLoad.Add("displayname");

				// FindOne returns null when no account matches, and the exception that follows is
				// caught below.
				DS.SearchResult result = mySearcher.FindOne();		
				DS.DirectoryEntry de = result.GetDirectoryEntry();
		
				// A missing attribute yields "", so a user with no initials gets "Jane  Doe" with
				// two spaces.
				this.m_sFullName = DomainWorker.ADGetString(de, "givenName")+" "+
					DomainWorker.ADGetString(de, "initials")+" "+
					DomainWorker.ADGetString(de, "sn");
					
				this.m_sDisplayName = DomainWorker.ADGetString(de, "displayname");
			} 
			catch{}
		}

		private static string EscapeLDAPFilterValue(string value)
		{
			if(value==null)return null;
			// Backslash is replaced first so the backslashes added by the later replacements are
			// not escaped again; "a*b" becomes "a\2ab".
			return value.Replace("\\","\\5c").Replace("*","\\2a").Replace("(","\\28").Replace(")","\\29").Replace("\0","\\00");
		}

		private void thADGetData(object obj)
		{
			object [] pars=obj as object[];
			System.Threading.EventWaitHandle ewh=pars[0] as System.Threading.EventWaitHandle;
			pstring myADHost=pars[1] as pstring;

			string sTmp=myADHost.s;
			try
			{ 
				sTmp=new DS.DirectoryEntry("LDAP://"+sDomain+"/rootDSE").Properties["dnsHostName"][0].ToString();
			}
				catch
			{sTmp="";}
			finally
			{myADHost.s=sTmp; ewh.Set();}
		}

		/// <summary>
		/// A mutable holder through which the worker thread hands the host name back to ADGetData.
		/// </summary>
		class pstring{public string s;}

		public static string ADGetProperties(DS.DirectoryEntry de, string property, bool decorate)
		{
			try
			{
				string sret="";
				foreach(object ss in de.Properties[property])
				{
					string s=ss.ToString();
					
					if(decorate)sret+=DomainWorker.DecorateLDAPQuery(s)+"; ";
					else sret+=s+"; ";
				}
				if(sret=="")return "";
				// Drops the trailing "; " separator, so the values "A" and "B" give "A; B".
				return sret.Substring(0, sret.Length-2);
			}

			catch(Exception ex)
			{
				return "(error) "+ex.Message;
			}
		}
		public static string ADGetBool(DS.DirectoryEntry de, string property)
		{
			try
			{
				string sret="";
				foreach(object ss in de.Properties[property])
				{
					bool s=(bool)ss;
					
					sret+=(s?"Yes":"No")+"; ";
				}
				if(sret=="")return "";
				return sret.Substring(0, sret.Length-2);
			}

			catch(Exception ex)
			{
				return "(error) "+ex.Message;
			}
		}
		public static string ADGetString(DS.DirectoryEntry de, string property)
		{
			try
			{
				string sret="";
				// Iterating as string makes any non-string value throw, and that is reported as
				// "(error) ..." text.
				foreach(string s in de.Properties[property])
					sret+=s+"; ";
				if(sret=="")return "";
				return sret.Substring(0, sret.Length-2);
			}
			catch(Exception ex)
			{
				return "(error) "+ex.Message;
			}
		}

		public static string DecorateLDAPQuery(string q)
		{
			int nStart = q.IndexOf('=');
			int nEnd=q.IndexOf(',');
			// Only values starting with "CN=" are shortened, to the text before the first comma,
			// so "CN=Jane Doe,OU=Staff" gives "Jane Doe"; anything else is returned unchanged.
			if(!(q.Length>=3 && q.Substring(0,3)=="CN="))return q;
			if(nEnd>=0)return q.Substring(3,nEnd-3);
			else return q.Substring(3);
		}
	}
}
