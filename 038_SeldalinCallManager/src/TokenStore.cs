/*
 * Stores the OAuth access and refresh tokens in user settings, encrypted with Windows DPAPI for
 * the current user. Protected values are saved as the "dpapi:" prefix plus Base64 ciphertext. Any
 * stored value without the prefix is read back as plain text. The property setters only change the
 * in-memory settings, so Save must run afterwards to persist them.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager;

[StandardModule]
public sealed class TokenStore
{
    private const string ProtectedPrefix = "dpapi:";

    /// <summary>
    /// Extra entropy bound into every protect and unprotect call; a value protected with different
    /// entropy will not decrypt here.
    /// </summary>
    private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("Seldalin.CallManager.RingCentral.v1");

    public static string AccessToken
    {
        get
        {
            return Unprotect(MySettingsProperty.Settings.AccessToken);
        }
        set
        {
            MySettingsProperty.Settings.AccessToken = Protect(value);
        }
    }

    public static string RefreshToken
    {
        get
        {
            return Unprotect(MySettingsProperty.Settings.RefreshToken);
        }
        set
        {
            MySettingsProperty.Settings.RefreshToken = Protect(value);
        }
    }

    /// <summary>
    /// Seconds the access token has left, from the expiry time saved with it (0 when none is saved).
    /// </summary>
    public static int AccessTokenExpiresIn
    {
        get
        {
            DateTime expires;
            // The expiry text is parsed with the current culture and compared with local time. For
            // example, an expiry 90.7 seconds ahead gives 90, and a past or unparseable expiry
            // gives 0.
            if (!DateTime.TryParse(MySettingsProperty.Settings.TokenExpirationTime, out expires))
            {
                return 0;
            }
            return Math.Max(0, (int)(expires - DateTime.Now).TotalSeconds);
        }
    }

    /// <summary>
    /// Saves the tokens with the other settings.
    /// </summary>
    public static void Save()
    {
        MySettingsProperty.Settings.Save();
    }

    /// <summary>
    /// Reads each token and writes back every non-empty one, so a value stored as plain text is
    /// saved again in protected form. It then persists the settings and ignores any failure.
    /// </summary>
    public static void ProtectStoredTokens()
    {
        try
        {
            string accessToken = AccessToken;
            string refreshToken = RefreshToken;
            if (Operators.CompareString(accessToken, "", TextCompare: false) != 0)
            {
                AccessToken = accessToken;
            }
            if (Operators.CompareString(refreshToken, "", TextCompare: false) != 0)
            {
                RefreshToken = refreshToken;
            }
            MySettingsProperty.Settings.Save();
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
    }

    private static string Protect(string plain)
    {
        if (string.IsNullOrEmpty(plain))
        {
            return "";
        }
        try
        {
            return "dpapi:" + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(plain), Entropy, DataProtectionScope.CurrentUser));
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            string result = plain;
            ProjectData.ClearProjectError();
            return result;
        }
    }

    /// <summary>
    /// A value that has the prefix but fails Base64 decoding or DPAPI decryption reads as "", for
    /// example one protected under another Windows user.
    /// </summary>
    private static string Unprotect(string stored)
    {
        if (string.IsNullOrEmpty(stored))
        {
            return "";
        }
        if (!stored.StartsWith("dpapi:", StringComparison.Ordinal))
        {
            return stored;
        }
        try
        {
            byte[] bytes = Convert.FromBase64String(stored.Substring("dpapi:".Length));
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(bytes, Entropy, DataProtectionScope.CurrentUser));
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            string result = "";
            ProjectData.ClearProjectError();
            return result;
        }
    }
}
