/*
 * String helpers that capitalize the first letter, strip accents, or drop everything outside ASCII
 * letters, digits and underscore.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;

namespace VelroNix.Model.Extensions;

public static class StringExtension
{
    public static string UppercaseFirst(this string palavra)
    {
        // Null or empty input yields an empty string.
        if (string.IsNullOrEmpty(palavra))
            return string.Empty;
        return char.ToUpper(palavra[0]) + palavra.Substring(1);
    }

    public static string RemoveAcentuacao(this string texto)
    {
        // FormD splits accented letters into a base letter plus combining marks, which are then
        // dropped, so "ação" becomes "acao".
        return new string(
            texto.Normalize(NormalizationForm.FormD)
                .Where(c => char.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                .ToArray());
    }

    public static string RemoveCaracteresEspeciais(this string texto)
    {
        return Regex.Replace(texto, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
    }
}
