/*
 * Holds the user and group lists and reads and writes them to a file as protocol-format text.
 * Users listed before any group line go into Avail, and each group line makes the users after it
 * members of that group. Save writes Avail's users first, then every group followed by its users,
 * so Load rebuilds the same membership.
 */
using System;

namespace OTSvr
{
public class OSMStorage
{
public System.Collections.ArrayList Groups = new System.Collections.ArrayList();
public OSMGroup Avail = new OSMGroup();
public System.Collections.ArrayList Users = new System.Collections.ArrayList();
public OSMGroup DefGroup;

public void Clear()
{
Groups = new System.Collections.ArrayList();
Avail = new OSMGroup();
Users = new System.Collections.ArrayList();
DefGroup = null;
}

public void Load()
{
string fn = "OSM Users.dat";
// Clearing before the existence check leaves empty lists when the file is missing.
Clear();
if ( ! System.IO.File.Exists(fn) )
   return;
byte[] arr = System.IO.File.ReadAllBytes(fn);
int pos = 0;
int arrLen = arr.Length;
OSMGroup cg = Avail;

while ( pos < arrLen )
    {
    // Unknown or empty keywords match no case, and NextCmd skips the rest of the line.
    switch ( OSMProtocol.GetStrPar(arr, ref pos).ToLower() )
	    {
	    case "group":
	        OSMGroup newgrp = new OSMGroup();
	        newgrp.Name = OSMProtocol.GetStrPar( arr, ref pos );
			newgrp.Default = OSMProtocol.GetBoolPar( arr, ref pos );
			newgrp.Template = OSMProtocol.GetStrPar( arr, ref pos );
			// If several groups are marked default, the last one read wins.
			if ( newgrp.Default )
			    DefGroup = newgrp;
	        Groups.Add( newgrp );
	        cg = newgrp;
	        break;
	    case "user":
	        OSMUser user = new OSMUser();
	        user.Name = OSMProtocol.GetStrPar( arr, ref pos );
	        user.UserRole = (OSMUser.Role)OSMProtocol.GetIntPar( arr, ref pos );
	        user.Banned = OSMProtocol.GetBoolPar( arr, ref pos );
	        user.Assigner = OSMProtocol.GetStrPar( arr, ref pos );
	        user.Group = cg;
			
	        Users.Add( user );
	        cg.Users.Add( user );
	        break;
		}
    OSMProtocol.NextCmd( arr, ref pos );
    }

}

public string MakeUserString( OSMUser u, bool for_inet, bool login )
{
string s;
string t;
if ( for_inet )
    {
	if ( u.Group != null )
		t = u.Group.Name;
	else
		t = "";
    s = " \"" + t + "\" \"";
    }
else
    s = " \"";

// Load reads only the name, role, banned and assigner fields, and skips the login flag and
// template that follow. Example: user bob, Admin, not banned, assigner root, with no group, in
// local form gives user "bob" 1 0 "root" 0 "" plus CRLF.
string us = "user \"" + u.Name + "\" " + ((int)u.UserRole) + " " + (u.Banned ? 1 : 0) + s +
             u.Assigner + "\" " + (login ? "1" : "0") + " \"" + (u.Group != null ? u.Group.Template : "") + "\"\r\n";
return us;
}

public void SaveGroupUsers( System.IO.FileStream f, OSMGroup g )
{
string u;
foreach ( OSMUser usr in g.Users )
    {
    u = MakeUserString( usr, false, false );
    byte[] ub = System.Text.Encoding.Default.GetBytes(u);
    f.Write( ub, 0, ub.Length );
    }
}

public void Save()
{
string fn = ("OSM Users.dat");
System.IO.FileStream f = System.IO.File.Create(fn);
try
{
SaveGroupUsers( f, Avail );

string t;
foreach ( OSMGroup g in Groups )
	{
	t = "group \"" + g.Name + "\" " + (g.Default ? "1" : "0") + 
	    			" \"" + g.Template + "\" \r\n";
	byte[] tb = System.Text.Encoding.Default.GetBytes(t);
	f.Write( tb, 0, tb.Length );
	SaveGroupUsers( f, g );
	}
}
finally
{
f.Close();
}
}

public OSMUser FindUser( string name )
{
foreach ( OSMUser u in Users )
    {
    if ( u.Name == name )
        return u;
    }
return null;
}

public OSMGroup FindGroup( string name )
{
// An empty name stands for Avail, the users with no group.
if ( name == "" )
	return Avail;
foreach ( OSMGroup g in Groups )
    {
    if ( g.Name == name )
        return g;
    }
return null;
}

};
}
