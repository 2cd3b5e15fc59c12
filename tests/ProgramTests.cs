/*
 * Runs the Fraps helper console program end to end. Each test gets a fresh temp folder holding a
 * copy of the build output, seeds it with files or a dictionary, pipes typed commands into the
 * exe, and checks the printed text and the files and folders left behind. The constructor fills
 * the folder, run starts the process and waits for it, and Dispose deletes the folder, so tests
 * share nothing but the build path. The helpers at, touch, entries and count turn paths,
 * dictionary lines and output matches into short assertions. The last test loads the exe by
 * reflection instead of running it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Fraps_helper.Tests
{
    /// <summary>
    /// Each test copies the built exe into a new folder and runs it there under Mono, with the
    /// typed commands on standard input, as its users run it.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        // tests/bin/<Configuration>/net10.0 mirrors src/bin/<Configuration>/net48.
        private static readonly String build = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory,
            "..", "..", "..", "..", "src", "bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net48"));
        /// <summary>
        /// The GUID in "N" format adds 32 hex digits with no hyphens, so each test instance gets
        /// its own folder.
        /// </summary>
        private readonly String folder = Path.Combine(Path.GetTempPath(), "fraps_helper_" + Guid.NewGuid().ToString("N"));

        public ProgramTests()
        {
            Directory.CreateDirectory(folder);
            // Directory.GetFiles without a search option returns only top-level files, so
            // subfolders of the build output are not copied.
            foreach (String file in Directory.GetFiles(build))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }
        public void Dispose()
        {
            // The delete is recursive, so it also removes the folders and files the program
            // created during the test.
            Directory.Delete(folder, true);
        }
        /// <summary>
        /// Runs the exe from another working folder. Console.ReadKey reads nothing from redirected
        /// input under Mono, so a terminal run goes through script(1).
        /// </summary>
        private String run(String input, bool terminal = false)
        {
            String exe = Path.Combine(folder, "Fraps helper.exe");
            // script runs mono under a pseudo-terminal. -q suppresses its banner, -e passes on the
            // child's exit code for the ExitCode check, -c gives the command, and /dev/null
            // discards the typescript.
            ProcessStartInfo info = terminal
                ? new ProcessStartInfo("script", "-qec \"mono '" + exe + "'\" /dev/null")
                : new ProcessStartInfo("mono", "\"" + exe + "\"");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                // Carriage returns are stripped so each typed line ends with a bare newline, even
                // if a test string carries Windows line endings.
                process.StandardInput.Write(input.Replace("\r", ""));
                process.StandardInput.Close();
                // The output is read to the end before waiting. This keeps the child from blocking
                // on a full output pipe. The text is also passed as the failure message if the
                // 60-second wait times out.
                String output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), output);
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }
        private String at(params String[] parts)
        {
            return Path.Combine(folder, Path.Combine(parts));
        }
        private void touch(params String[] names)
        {
            foreach (String name in names)
                File.WriteAllText(at(name), "");
        }
        private String[] entries()
        {
            // Blank lines are dropped, so an empty file or a trailing newline yields no entries.
            return File.ReadAllLines(at("dictionary")).Where(line => line != "").ToArray();
        }
        private static int count(String text, String part)
        {
            // The search text is escaped so backslashes, dots and tabs match literally. Matches
            // are counted without overlap.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        [Fact]
        public void start_makes_dictionary_and_backup_then_prompts()
        {
            String output = run("exit\n");
            Assert.StartsWith("Fraps Helper Version ", output);
            // The program ends on its prompt, with nothing printed after the final exit.
            Assert.EndsWith("Fraps helper commands\\", output);
            Assert.Equal("", File.ReadAllText(at("dictionary")));
            Assert.True(File.Exists(at("Dictionary.bak")));
        }

        [Fact]
        public void start_backs_up_the_dictionary()
        {
            File.WriteAllText(at("dictionary"), "k1=T1\nk2=T2\n");
            run("exit\n");
            Assert.Equal("k1=T1\nk2=T2\n", File.ReadAllText(at("Dictionary.bak")));
            // On a case-sensitive file system, this checks that the backup step leaves no
            // capitalised Dictionary file next to the lower-case one.
            Assert.DoesNotContain("Dictionary", Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void help_lists_every_command_and_alias()
        {
            String output = run("help\nexit\n");
            foreach (String command in new[] { "move all", "move", "new app", "new", "add", "reg", "remove app",
                "rem", "dict", "dictionary", "rst dict", "exit", "quit" })
                Assert.Contains("\"" + command + "\"", output);
        }

        [Fact]
        public void unknown_command_is_reported()
        {
            Assert.Contains("Unknown command. Type\"Help\" for a list of commands.", run("play\nexit\n"));
        }

        [Fact]
        public void register_appends_the_entry_and_moves_at_once()
        {
            touch("k1 2013-01-02 10-00-00-00.bmp");
            // Each of the four aliases registers one key. The k1 screenshot already in the folder
            // is moved into T1/Photos as soon as its key is added.
            String output = run("new app\nk1\nT1\nnew\nk2\nT2\nadd\nk3\nT3\nreg\nk4\nT4\nexit\n");
            Assert.Equal(4, count(output, "SUCCESS.Key added"));
            Assert.Equal(new[] { "k1=T1", "k2=T2", "k3=T3", "k4=T4" }, entries());
            Assert.True(File.Exists(at("T1", "Photos", "k1 2013-01-02 10-00-00-00.bmp")));
            Assert.False(Directory.Exists(at("k1")));
        }

        [Fact]
        public void register_asks_again_refuses_and_cancels()
        {
            // Besides the two refused answers and two cancels with c, three attempts must fail
            // with the invalid-key error: a key equal to its title ignoring case, a key already
            // stored but typed in another case, and a title already stored but typed in another
            // case. Only the valid k1=T1 survives.
            String output = run("add\n\nn\nk1\nN\nT1\n" + "add\nc\n" + "add\nk2\nc\n"
                + "add\nsame\nSAME\n" + "add\nK1\nother\n" + "add\nk3\nt1\nexit\n");
            Assert.Contains("You cannot use this key.", output);
            Assert.Contains("You cannot use this name.", output);
            Assert.Equal(2, count(output, "Operation cancelled by user."));
            Assert.Equal(3, count(output, "ERROR: Invalid key"));
            Assert.Equal(new[] { "k1=T1" }, entries());
        }

        [Fact]
        public void register_checks_the_dictionary_as_it_is_now()
        {
            File.WriteAllText(at("dictionary"), "k1=T1\nk2=T2\n");
            // After k1 is removed, adding k2 still fails because k2 remains in the file.
            Assert.Contains("ERROR: Invalid key", run("rem\nk1\nadd\nk2\nT2\nexit\n"));
            Assert.Equal(new[] { "k2=T2" }, entries());

            // A terminal run is needed because the reset confirmation reads one key press. The y
            // is consumed without a newline, so "add" follows directly. Once the dictionary is
            // emptied, k2 can be registered again.
            Assert.Contains("SUCCESS.Key added", run("rst dict\nyadd\nk2\nT2\nexit\n", true));
            Assert.Equal(new[] { "k2=T2" }, entries());
        }

        [Fact]
        public void move_sorts_files_into_groups_and_merges_keyed_folders()
        {
            File.WriteAllText(at("dictionary"), "tesv=Skyrim\n");
            Directory.CreateDirectory(at("Skyrim", "Photos"));
            touch(Path.Combine("Skyrim", "Photos", "old.bmp"), "TESV 2013-01-02.png", "TESV 2013-01-02.avi",
                "dirt3 2013.jpg", "dirt3 2013.mp4", "dirt3 2013.wmv", "dirt3 2013.flv", "dirt3 2013.txt",
                "Thumbs.db", "fraps.bmp", "DICTIONARY 1.png");
            // The second move finds nothing left to sort but still reports success, so the message
            // appears twice.
            String output = run("move all\nmove\nexit\n");
            Assert.Equal(2, count(output, "Everything Moved Successfully."));
            // Only the .jpg goes to Photos, the three video extensions go to Videos, and the .txt
            // stays in place.
            Assert.Equal(new[] { "dirt3 2013.jpg" }, Directory.GetFiles(at("dirt3", "Photos")).Select(Path.GetFileName));
            Assert.Equal(3, Directory.GetFiles(at("dirt3", "Videos")).Length);
            Assert.True(File.Exists(at("dirt3 2013.txt")));
            // Ordinal ordering sorts the capital T before the lower-case o. The upper-case TESV
            // files are matched to key tesv and merged into the existing Skyrim folder.
            Assert.Equal(new[] { "TESV 2013-01-02.png", "old.bmp" },
                Directory.GetFiles(at("Skyrim", "Photos")).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
            Assert.True(File.Exists(at("Skyrim", "Videos", "TESV 2013-01-02.avi")));
            Assert.False(Directory.Exists(at("TESV")));
            foreach (String reserved in new[] { "Thumbs.db", "fraps.bmp", "DICTIONARY 1.png", "Fraps helper.exe" })
                Assert.True(File.Exists(at(reserved)), reserved);
            foreach (String reserved in new[] { "Thumbs", "fraps", "DICTIONARY", "Fraps" })
                Assert.False(Directory.Exists(at(reserved)), reserved);
        }

        [Fact]
        public void show_lists_titles_with_keys_and_total()
        {
            File.WriteAllText(at("dictionary"), "k1=T1\nk2=T2\n");
            String output = run("dict\ndictionary\nexit\n");
            // Each line shows a 1-based index, a tab, the title, a tab, and the key in brackets.
            // Both aliases print the full list.
            Assert.Equal(2, count(output, "1-\tT1\t[k1]\n2-\tT2\t[k2]\n"));
            Assert.Equal(2, count(output, "Total Keys = 2"));
        }

        [Fact]
        public void remove_by_key_or_title_and_reports_unknown()
        {
            File.WriteAllText(at("dictionary"), "k1=T1\nk2=T2\nk3=T3\n");
            // Answering n at the key prompt leads to a title prompt, as the zz cases show with
            // their separate key and name messages. The second n is refused as a title, and t2
            // then removes T2 ignoring case. K1 removes k1 the same way.
            String output = run("rem\nK1\n" + "remove app\nn\nn\nt2\n" + "rem\nzz\n" + "rem\nn\nzz\n"
                + "rem\nc\n" + "rem\nn\nc\nexit\n");
            Assert.Equal(2, count(output, "SUCCESS. Application removed."));
            Assert.Contains("You cannot use this name.", output);
            Assert.Contains("No such keys exist in fraps helper database", output);
            Assert.Contains("No such names exist in fraps helper database", output);
            Assert.Equal(2, count(output, "Operation cancelled by user."));
            Assert.Equal(new[] { "k3=T3" }, entries());
        }

        [Fact]
        public void reset_empties_the_dictionary_only_on_y()
        {
            File.WriteAllText(at("dictionary"), "k1=T1\n");
            // A lower-case n keeps the single key. An upper-case Y is accepted and empties the
            // file.
            String output = run("rst dict\nndict\nrst dict\nYdict\nexit\n", true);
            Assert.Contains("Total Keys = 1", output);
            Assert.Contains("Total Keys = 0", output);
            Assert.Equal("", File.ReadAllText(at("dictionary")));
        }

        [Fact]
        public void quit_ends_the_program()
        {
            Assert.EndsWith("Fraps helper commands\\", run("quit\n"));
        }

        [Fact]
        public void copy_directory_copies_the_tree_and_overwrites()
        {
            Directory.CreateDirectory(at("from", "sub"));
            File.WriteAllText(at("from", "a.txt"), "old");
            File.WriteAllText(at("from", "sub", "b.txt"), "b");
            // The assembly is loaded from the build folder rather than the copy. copyDirectory is
            // called twice so the second call must overwrite a.txt with the changed content while
            // keeping the nested sub/b.txt.
            Type type = Assembly.LoadFrom(Path.Combine(build, "Fraps helper.exe")).GetType("Fraps_helper.CopyPaste");
            MethodInfo copy = type.GetMethod("copyDirectory");
            object copier = Activator.CreateInstance(type);
            copy.Invoke(copier, new object[] { at("from"), at("to") });
            File.WriteAllText(at("from", "a.txt"), "new");
            copy.Invoke(copier, new object[] { at("from"), at("to") });
            Assert.Equal("new", File.ReadAllText(at("to", "a.txt")));
            Assert.Equal("b", File.ReadAllText(at("to", "sub", "b.txt")));
        }
    }
}
