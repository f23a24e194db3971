/*
 * Splits a byte buffer into commands and their parameters, moving a position that is passed by
 * ref. A byte of 13 or lower ends a command. A parameter takes one of three forms: binary (0x1f, a
 * two-byte length, then that many bytes), a double-quoted string, or a run of bytes above space.
 * GetPar and SkipPar accept the same forms, the typed getters build on GetPar, and NextCmd skips
 * whatever is left of a command.
 */
using System;

namespace OTSvr
{
public static class OSMProtocol
{
public static byte[] GetPar( byte[] arr, ref int pos )
{
int arrLen = arr.Length;
if ( pos >= arrLen )
return null;
// A byte of 13 or lower marks the end of the command, so no parameter is read and pos does not
// move.
if ( arr[pos] <= 13 )
    return null;

byte[] res = null;
int parlen;
// the parameter is a binary data
if ( arr[pos] == (byte)0x1f )
    {
    ++pos;
    if ( pos < arrLen-2 )
        {
        parlen = (ushort)System.BitConverter.ToInt16( arr, pos );
        pos += 2;
        // A length that runs past the buffer is cut to the bytes that remain.
        if ( parlen + pos >= arrLen )
            parlen = arrLen - pos;
        res = new byte[parlen];
        Array.Copy( arr, pos, res, 0, parlen );
        pos += parlen;
        return res;
        }
    return null;
    }
int start = pos;
int end;
// the parameter is a quoted string
if ( arr[pos] == 34 )
    {
    ++pos; start = pos;
    if ( pos >= arrLen )
        return null;
    while ( arr[pos] != 34 && ++pos < arrLen ) {};
    end = pos;
    if ( pos < arrLen )
        ++pos; // 34
    // One separator byte after the closing quote is consumed, but an end-of-command byte is left
    // for the caller.
    if ( pos < arrLen && arr[pos] > 13 )
        ++pos;
    }
else
    {
    // the parameter is a simple sequence of chars
    if ( pos >= arrLen )
        return null;
	while ( arr[pos] > 32 && ++pos < arrLen ) {};
    end = pos;
    if ( pos < arrLen && arr[pos] > 13 )
        ++pos;
    }
parlen = end - start;
res = new byte[parlen];
Array.Copy( arr, start, res, 0, parlen );
return res;
}

public static void SkipPar( byte[] arr, ref int pos )
{
int arrLen = arr.Length;
if ( pos >= arrLen )
    return;

if ( arr[pos] <= 13 )
    return;

// the parameter is a binary data
if ( arr[pos] == (byte)0x1f )
    {
    ++pos;
    if ( pos < arrLen-2 )
        {
        int parlen = (ushort)System.BitConverter.ToInt16( arr, pos );
        pos += 2;
        if ( parlen + pos >= arrLen )
            parlen = arrLen - pos;
        pos += parlen;
        return;
        }
    return;
    }
// the parameter is a quoted string
if ( arr[pos] == 34 )
    {
    ++pos;
    if ( pos >= arrLen )
        return;
    while ( arr[pos] != 34 && ++pos < arrLen ) {};
    if ( pos < arrLen )
        ++pos;
    if ( pos < arrLen && arr[pos] > 13 )
        {
        ++pos;
        return;
        }
    }
else
    {
    // the parameter is a simple sequence of chars
    if ( pos >= arrLen )
        return;
	while ( arr[pos] > 32 && ++pos < arrLen ) {};
    if ( pos < arrLen && arr[pos] > 13 )
        ++pos;
    }
}

public static string GetStrPar( byte[] arr, ref int pos )
{
byte[] res = GetPar( arr, ref pos );
if ( res == null )
    return "";
return System.Text.Encoding.Default.GetString( res );
}

public static int GetIntPar( byte[] arr, ref int pos )
{
int res = 0;
try {
// Empty or non-numeric text makes Convert throw, and the result is 0.
res = System.Convert.ToInt32( GetStrPar( arr, ref pos ) );
} catch {};
return res;
}

public static bool GetBoolPar( byte[] arr, ref int pos )
{
return GetIntPar( arr, ref pos ) != 0;
}

public static bool NextCmd( byte[] arr, ref int pos )
{
int arrLen = arr.Length;
if ( pos >= arrLen )
    return false;
while ( arr[pos] > 13 )
    {
    SkipPar( arr, ref pos );
    if ( pos >= arrLen )
        return false;
    }
// Steps over a single terminator byte. For a CRLF pair the LF remains and forms an empty command
// on the next pass.
++pos;
return true;
}
};
}
