/*
 * Plain records for a user and a group, linked both ways: a user refers to its group, and the
 * group lists its users.
 */
namespace OTSvr
{
public class OSMUser
{
public string           Name;
public bool             Banned;
public Role             UserRole;
public OSMGroup         Group;
public string           Assigner;

public OSMUser()
{
}

public OSMUser( string name )
{
Name = name;
}

public enum Role
{
    User    = 0,
    Admin   = 1,
    Root    = 2
};
};

public class OSMGroup
{
public string   Name;
public bool     Default;
public static OSMGroup DefGroup;
public string   Template;
public System.Collections.ArrayList Users = new System.Collections.ArrayList();
};
}
