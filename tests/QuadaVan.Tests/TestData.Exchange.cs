using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Exchange files and what the exchange jobs need around them.
    /// <para><c>Line("15 15 32", v1, v2, v3)</c>: a fixed-width data line (the widths of ImportService's
    /// layouts; null blank, dates dd/MM/yyyy). <c>Block(entity, lines)</c>: its entity line (as ExportService
    /// writes it) and lines. <c>WriteFile(name, lines)</c>: a file (lines or blocks) in a temp folder, <c>TempFile(name)</c> its path. <c>Play(ctx, match,
    /// sets)</c>: a result as ResultatForm saves it ("-0" style set scores; <c>forfait2</c> for a forfeit).</para>
    /// </summary>
    public static partial class TestData
    {
        public static string Line(string widths, params object[] values)
        {
            return string.Concat(widths.Split(' ').Select((w, i) => (values[i] is DateTime d ? d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)
                : Convert.ToString(values[i], CultureInfo.InvariantCulture) ?? "").PadRight(int.Parse(w))));
        }

        public static string[] Block(string entity, params string[] lines)
        {
            return new[] { string.Format(Resources.Export_Txt_Entity_Header, entity.PadRight(15), lines.Length) }.Concat(lines).ToArray();
        }

        public static string TempFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "mitero_exchange_tests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        public static string WriteFile(string name, params object[] lines)
        {
            string path = TempFile(name);
            File.WriteAllLines(path, lines.SelectMany(l => l as string[] ?? new[] { (string)l }));
            return path;
        }

        public static void Play(miteroEntities ctx, tableaupartieBean match, bool forfait2, params string[] sets)
        {
            match.IsForfait2 = forfait2;
            for (int i = 0; i < sets.Length; i++)
                typeof(tableaupartieBean).GetProperty("Strmanche" + (i + 1)).SetValue(match, sets[i], null);
            WorkDone<tableau_partie> saved = divisionService.SavetableaupartieFromBean(ctx, match, true);
            Assert.True(saved.IsOk, saved.ErrorMessage);
        }
    }
}
