/*
 * Runs the example game as a separate dotnet process on a temporary save folder, feeds it commands
 * on standard input and returns everything it printed. Save writes a PlayerPrefs.json holding one
 * entry under the data key before a run, and Saved reads that entry back after one. The static
 * helpers build command lists and cut the printed text into screens, indented parts and counts.
 * Each Player keeps one folder, so later Play calls on it start from what earlier ones saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using ELROREL.Core.Helper;
using UnityEngine;
using Xunit;

// Plays the host example as a program, as a player would, with its save in a fresh folder.
public class Player
{
    public const string Tap = "tap 540 960";

    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Passed to the child as LC_ALL.
    /// </summary>
    public string Language = "en_US.UTF-8";

    public LocalData Saved
    {
        // The file is a JSON object of strings, and the value under the data key is itself JSON
        // for LocalData, so it is parsed twice.
        get { return JsonUtility.FromJson<LocalData>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(Folder, "PlayerPrefs.json")))[LocalDataHelper.DATA_KEY]); }
    }

    public void Save(Action<LocalData> change)
    {
        // Language is pinned to English so the game keeps it rather than following LC_ALL; the
        // file is replaced and holds only this one key.
        var data = new LocalData { language = LanguageType.English };
        change(data);
        File.WriteAllText(Path.Combine(Folder, "PlayerPrefs.json"), JsonSerializer.Serialize(new Dictionary<string, string> { [LocalDataHelper.DATA_KEY] = JsonUtility.ToJson(data) }));
    }

    // Commands are strings or arrays of them.
    public string Play(params object[] commands)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        info.ArgumentList.Add(Folder);
        info.Environment["LC_ALL"] = Language;
        using var process = Process.Start(info);
        // Both streams are being read before any input is written, so the child can't stall on a
        // full output pipe while commands are still being sent.
        var output = process.StandardOutput.ReadToEndAsync();
        var errors = process.StandardError.ReadToEndAsync();
        foreach (var command in flat(commands))
            process.StandardInput.WriteLine(command);
        // Closing standard input ends the command list for the child.
        process.StandardInput.Close();
        process.WaitForExit();
        // A non-zero exit fails the test, with the child's error output as the message.
        Assert.True(process.ExitCode == 0, errors.Result);
        return output.Result;
    }

    // From level select into a level's round, as the countdown ends.
    public static string[] Round(int level)
    {
        return new[] { "click but_Play", "click Level" + level + "/but_Play", "wait 2", "click UIGuide", "wait 3.1" };
    }

    public static string[] Times(int count, params object[] commands)
    {
        // Each nesting is flattened as it is built, so Times(31, Times(40, Tap), ...) still yields
        // one flat list.
        return Enumerable.Repeat(flat(commands), count).SelectMany(c => c).ToArray();
    }

    private static string[] flat(object[] commands)
    {
        // Every element must be a string or a string array; anything else fails the cast.
        return commands.SelectMany(c => c as string[] ?? new[] { (string)c }).ToArray();
    }

    // The last screen printed.
    public static string Screen(string output)
    {
        // Throws if no "scene " was printed, because LastIndexOf then gives -1.
        return output.Substring(output.LastIndexOf("scene "));
    }

    // The lines under the first line of a screen that starts with the name, indented below it.
    public static string Part(string screen, string name)
    {
        var lines = screen.Split('\n');
        int start = Array.FindIndex(lines, l => l.Trim() == name || l.TrimStart().StartsWith(name + " "));
        if (start < 0)
            return null;
        int indent = lines[start].Length - lines[start].TrimStart().Length;
        // Keeps the start line and then only lines indented deeper than it, so a sibling at the
        // same depth, such as the next level, ends the part; a name with nothing under it returns
        // its own line alone.
        return string.Join("\n", lines.Skip(start).TakeWhile((l, i) => i == 0 || l.Length - l.TrimStart().Length > indent));
    }

    public static int Count(string text, string part)
    {
        // Counts non-overlapping occurrences: "a-a" split on "a" gives three pieces, so two.
        return text.Split(part).Length - 1;
    }
}
