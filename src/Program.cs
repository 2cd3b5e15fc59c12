/*
 * Runs a console loop that sorts image and video files lying next to the executable into
 * per-application folders, driven by a plain-text key=title file named "dictionary" in the same
 * folder. Commands register or remove key/title pairs, list them, empty the file, or run a move. A
 * move groups loose files by the part of their name before the first space or dot, creates a
 * folder with Photos and Videos subfolders for each group, and moves images and videos in by
 * extension. It then moves the contents of any folder whose name matches a key into a folder named
 * by that key's title. Every method that needs the pairs first calls read_dict, so the file, not
 * memory, is the shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fraps_helper
{
    static class Program
    {
        /// <summary>
        /// Holds the pairs last parsed by read_dict, key left of '=' and title right of it; lookups
        /// here are case-sensitive, so the case-insensitive checks elsewhere work on upper-cased
        /// copies.
        /// </summary>
        private static Dictionary<String, String> dictionary;
        [STAThread]
        private static void Main()
        {
            // The backup is deleted first, with any error ignored, because the File.Copy below is
            // called without overwrite.
            String bakFile = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Dictionary.bak");
            try
            {
                File.Delete(bakFile);
            }
            catch { }
            // Creating an empty file when none exists lets the copy and read_dict succeed on first
            // run; Dispose releases the handle File.Create returns so the copy can open the file.
            if (!File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dictionary"))) File.Create(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dictionary")).Dispose();
            File.Copy(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dictionary"), bakFile);
            // Nothing catches an exception from this first parse, so a malformed dictionary line
            // ends the program before the loop starts.
            read_dict();

            bool exit_status = false;
            Console.WriteLine("Fraps Helper Version {0}", System.Windows.Forms.Application.ProductVersion);
            while (!exit_status)
            {
                Console.Write("\n\nFraps helper commands\\");
                String command = Console.ReadLine();
                // Commands are matched after lower-casing, so "MOVE" and "move" run the same case,
                // but surrounding spaces are not trimmed and an empty line falls to the default
                // case.
                switch (command.ToLower())
                {
                    case "exit":
                        exit_status = true;
                        break;
                    case "quit":
                        exit_status = true;
                        break;
                    case "new app":
                        new_game();
                        break;
                    case "add":
                        new_game();
                        break;
                    case "reg":
                        new_game();
                        break;
                    case "remove app":
                        rem_game();
                        break;
                    case "new":
                        new_game();
                        break;
                    case "rem":
                        rem_game();
                        break;
                    case "move all":
                        init_move();
                        break;
                    case "move":
                        init_move();
                        break;
                    case "dict":
                        show_dict();
                        break;
                    case "dictionary":
                        show_dict();
                        break;
                    case "rst dict":
                        reset_dict();
                        break;
                    case "help":
                        Console.WriteLine("\n" +
                        "\"move all\"\t--\tPerforms a move function.\n" +
                        "\"move\"\t\t--\tPerforms a move function.\n" +
                        "\"new app\"\t--\tRegisters a new application to fraps helper.\n" +
                        "\"new\"\t\t--\tRegisters a new application to fraps helper.\n" +
                        "\"add\"\t\t--\tRegisters a new application to fraps helper.\n" +
                        "\"reg\"\t\t--\tRegisters a new application to fraps helper.\n" +
                        "\"remove app\"\t--\tRemoves a application from fraps helper.\n" +
                        "\"rem\"\t\t--\tRemoves a application from fraps helper.\n" +
                        "\"dict\"\t\t--\tDisplays all the keys and applications assosiated.\n" +
                        "\"dictionary\"\t--\tDisplays all the keys and applications assosiated.\n" +
                        "\"rst dict\"\t--\tResets applications in database.\n" +
                        "\"exit\"\t\t--\tExit fraps helper\n" +
                        "\"quit\"\t\t--\tExit fraps helper\n\n");
                        break;
                    default:
                        Console.WriteLine("Unknown command. Type\"Help\" for a list of commands.");
                        break;
                }
            }
        }
        /// <summary>
        /// Re-reads the file and prints each title beside its key, numbered from 1; Keys and Values
        /// of one Dictionary enumerate in matching order, so the same index pairs them. After the
        /// loop, counter equals the entry count, e.g. three pairs print rows 1 to 3 and a total of
        /// 3.
        /// </summary>
        private static void show_dict()
        {
            Console.WriteLine("\n\nSr.No.\tApplications\t\tKeys\n---------------------------------------------------");
            read_dict();
            int counter = 0;
            for (counter = 0; counter < dictionary.Keys.ToList().Count; counter++)
                Console.WriteLine("{0}-\t{1}\t[{2}]", counter + 1, dictionary.Values.ToList()[counter], dictionary.Keys.ToList()[counter]);
            Console.WriteLine("\n\n---------------------------------------------------");
            Console.WriteLine("Total Keys = {0}\n", counter);
        }
        /// <summary>
        /// Truncates the dictionary file to zero length only when the single key pressed is Y; the
        /// StreamWriter writes nothing, so the file stays empty. The field is not cleared, but
        /// every later reader re-parses the now-empty file.
        /// </summary>
        private static void reset_dict()
        {
            Console.WriteLine("\n THIS OPERATION CANNOT BE UNDONE.\nENTER \"Y\" TO RESET DATABASE OR ANY OTHER KEY TO CANCEL.");
            if (Console.ReadKey().Key == ConsoleKey.Y)
            {
                String location = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                FileStream fs = new FileStream(Path.Combine(location, "dictionary"), FileMode.Truncate);
                StreamWriter sw = new StreamWriter(fs);
                sw.Flush();
                fs.Flush();
                fs.Dispose();
            }

        }
        /// <summary>
        /// Order matters: applications and createDirs must run before move_all_apps, whose moves
        /// fail into a message when the target Photos or Videos folder is missing. The listing is
        /// taken again afterwards so the folders just created reach rename_all.
        /// </summary>
        private static void init_move()
        {
            Console.WriteLine("\nInitiating move. . .");
            String path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            Console.WriteLine("\nReading database. . .");
            String[] files = Directory.GetFileSystemEntries(path);
            List<String> apps = applications(files);
            Console.WriteLine("\nCreating Directories. . .");
            createDirs(apps);
            Console.WriteLine("\nGenerating groups . . .");
            move_all_apps(apps);
            files = Directory.GetFileSystemEntries(path);
            List<String> all_dirs = directories(files);
            // rename_all swallows errors per folder, so this catch sees failures from its setup,
            // such as read_dict rejecting a malformed line or Hash.Add meeting two keys that
            // differ only in case.
            try
            {
                Console.WriteLine("Moving data to respective folders");
                rename_all(all_dirs);
                Console.WriteLine("\nEverything Moved Successfully.");
            }
            catch
            {
                Console.WriteLine("\nERROR: Couldn't remove all the temporary files and folders");
            }
        }
        /// <summary>
        /// Asks for a key, or "n" to switch to matching by title, or "c" to cancel, all compared
        /// ignoring case; empty lines are re-prompted. A key or title that does not exist makes
        /// rem_dict throw, which is reported as a missing entry.
        /// </summary>
        private static void rem_game()
        {
            Console.WriteLine("\nEnter the application key or enter \"n\" to enter a application name, instead.\n(type c if you want to cancel): ");
            String key = "";
            while (key == "")
                key = Console.ReadLine();
            if (key.ToLower() != "c")
            {
                if (key.ToLower() == "n")
                {
                    Console.WriteLine("Enter the application's title");
                    String value = "";
                    while (value == "")
                    {
                        value = Console.ReadLine();
                        // A title of "n" is refused here; a title of "c" cancels the removal
                        // below.
                        if (value.ToLower() == "n") 
                        {
                            Console.WriteLine("You cannot use this name. Enter something else. ");
                            value = "";
                        }
                    }
                    if (value.ToLower() != "c")
                    {
                        try
                        {
                            rem_dict(value, "n");
                            Console.WriteLine("\nSUCCESS. Application removed.");
                        }
                        catch { Console.WriteLine("No such names exist in fraps helper database"); }
                    }
                    else Console.WriteLine("Operation cancelled by user.");
                }
                else
                {
                    try
                    {
                        rem_dict(key, "k");
                        Console.WriteLine("\nSUCCESS. Application removed.");
                    }
                    catch { Console.WriteLine("No such keys exist in fraps helper database"); }
                }
            }
            else Console.WriteLine("Operation cancelled by user.");
        }
        /// <summary>
        /// Removes one pair, found ignoring case by key when type is "k" and by title otherwise,
        /// then rewrites the file with the remaining pairs in their order. Lookups use the
        /// upper-cased copies while keys and values keep their original spelling for the rewrite.
        /// When nothing matches, IndexOf returns -1 and RemoveAt throws before the file is
        /// truncated, so the file is left unchanged.
        /// </summary>
        private static void rem_dict(String value, String type)
        {
            read_dict();
            List<String> keys = dictionary.Keys.ToList();
            List<String> values = dictionary.Values.ToList();
            List<String> temporary_keys = dictionary.Keys.ToList();
            List<String> temporary_values = dictionary.Values.ToList();
            for (int i = 0; i < temporary_keys.Count; i++)
            {
                temporary_keys[i] = temporary_keys[i].ToUpper();
                temporary_values[i] = temporary_values[i].ToUpper();
            }
            if (type == "k")
            {
                // For example, with pairs abc=Some Game and xyz=Other, input "Abc" upper-cases to
                // "ABC", found at index 0, and that position is removed from all four lists.
                int index = temporary_keys.IndexOf(value.ToUpper());
                keys.RemoveAt(index);
                temporary_keys.RemoveAt(index);
                values.RemoveAt(index);
                temporary_values.RemoveAt(index);
            }
            else
            {
                // IndexOf is evaluated again for each call, but temporary_values is shrunk last,
                // so all four removals use the same index.
                keys.RemoveAt(temporary_values.IndexOf(value.ToUpper()));
                temporary_keys.RemoveAt(temporary_values.IndexOf(value.ToUpper()));
                values.RemoveAt(temporary_values.IndexOf(value.ToUpper()));
                temporary_values.RemoveAt(temporary_values.IndexOf(value.ToUpper()));
            }
            String location = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // The file is truncated and then rebuilt one entry at a time through add_to_dict,
            // which checks each entry for duplicates against those already written back.
            FileStream fs = new FileStream(Path.Combine(location, "dictionary"), FileMode.Truncate);
            StreamWriter sw = new StreamWriter(fs);
            sw.Flush();
            fs.Flush();
            fs.Dispose();
            dictionary = new Dictionary<String, String>();
            // Each add_to_dict call re-parses the file and opens it in append mode, so n remaining
            // pairs cost n reads and n appends.
            for (int i = 0; i < keys.Count; i++)
            {
                add_to_dict(keys[i], values[i]);
            }
        }
        /// <summary>
        /// Prompts for a key and then a title, re-prompting on empty input and refusing "n", which
        /// rem_game reserves as the switch to title matching; "c" at either prompt cancels. On
        /// success a full move runs at once so existing files are regrouped under the new pair. Any
        /// exception from add_to_dict or from that move is reported as an invalid or duplicate
        /// entry.
        /// </summary>
        private static void new_game()
        {
            Console.WriteLine("\nEnter the key for new application (type c if you want to cancel): ");
            String key = "";
            while (key == "")
            {
                key = Console.ReadLine();
                if (key.ToLower() == "n") 
                {
                    Console.WriteLine("You cannot use this key. Enter something else. Key: ");
                    key = "";
                }
            }
            if (key.ToLower() != "c")
            {
                Console.WriteLine("Enter the application's title");
                String value = "";
                while (value == "")
                {
                    value = Console.ReadLine();
                    if (value.ToLower() == "n") 
                    {
                        Console.WriteLine("You cannot use this name. Enter something else. Name: ");
                        value = "";
                    }
                }
                if (value.ToLower() != "c")
                {
                    try
                    {
                        add_to_dict(key, value);
                        Console.WriteLine("\nSUCCESS.Key added.Moving files to new Folders.");
                        init_move();
                    }
                    catch { Console.WriteLine("ERROR: Invalid key or application's title name or they already exist"); }
                }
                else Console.WriteLine("Operation cancelled by user.");
            }
            else Console.WriteLine("Operation cancelled by user.");
        }
        /// <summary>
        /// Appends the pair after re-reading the file, throwing a bare Exception when key and title
        /// are equal ignoring case, or when the key already exists as a key or the title as a
        /// title, also ignoring case. For example, with abc=Some Game stored, adding ABC=New or
        /// xyz=some game throws, while xyz=New is appended.
        /// </summary>
        private static void add_to_dict(String key, String value)
        {
            if (key.ToLower() == value.ToLower()) throw new Exception();
            read_dict();
            List<String> keys = dictionary.Keys.ToList();
            List<String> values = dictionary.Values.ToList();
            for (int i = 0; i < keys.Count; i++)
            {
                keys[i] = keys[i].ToUpper();
                values[i] = values[i].ToUpper();
            }
            if (!keys.Contains(key.ToUpper()) && !values.Contains(value.ToUpper()))
            {
                String location = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                try
                {
                    FileStream fs = new FileStream(Path.Combine(location, "dictionary"), FileMode.Append);
                    StreamWriter sw = new StreamWriter(fs);
                    // The leading newline keeps the entry on its own line even when the file's
                    // last line has no terminator; the blank lines this leaves are skipped by
                    // read_dict.
                    sw.WriteLine("\n" + key + "=" + value);
                    sw.Flush();
                    fs.Flush();
                    fs.Dispose();
                }
                catch
                {
                    // Open or write failures are reported and rethrown, so callers still see the
                    // error and print their own message.
                    Console.WriteLine("Cannot access the dictionary. Make sure that its not being used by other programs.");
                    throw;
                }
            }
            else
                throw new Exception();
        }
        /// <summary>
        /// Builds an upper-cased key-to-title map, then, for each folder whose name matches a key
        /// ignoring case, moves its Photos and Videos content into a sibling folder named by that
        /// key's title in its stored spelling. A folder whose name is not a key makes the indexer
        /// throw KeyNotFoundException and is skipped by the empty catch. Example: with abc=Some
        /// Game, folder ABC maps to SOME GAME, whose index in Hash.Values equals its index in
        /// dictionary.Values because both were filled in one pass, giving "Some Game". Titles are
        /// unique ignoring case, so IndexOf finds that pair.
        /// </summary>
        private static void rename_all(List<String> dirs)
        {
            Dictionary<String, string> Hash = new Dictionary<String, String>();
            read_dict();
            for (int i = 0; i < dictionary.Values.ToList().Count; i++)
            {
                Hash.Add(dictionary.Keys.ToList()[i].ToUpper(), dictionary.Values.ToList()[i].ToUpper());
            }
            foreach (String dir in dirs)
            {
                String title;
                try
                {
                    title = Hash[Path.GetFileName(dir).ToUpper()];
                    move_dir(dir, Path.Combine(Path.GetDirectoryName(dir), dictionary.Values.ToList()[
                        Hash.Values.ToList().IndexOf(title)]));
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Moves each file from src\Photos and src\Videos into the same subfolder under dst,
        /// creating it when missing, then tries to delete both subfolders and src. A missing Photos
        /// or Videos subfolder makes its listing throw, and that half is skipped. Directory.Delete
        /// without recursion removes only empty folders, so if any file could not be moved, for
        /// example because the target already has that name, the source folders stay and the error
        /// is ignored.
        /// </summary>
        private static void move_dir(String src, String dst)
        {
            try
            {
                string[] files = Directory.GetFileSystemEntries(Path.Combine(src, "Photos"));
                for (int i = 0; i < files.Length; i++)
                {
                    String file = files[i];
                    String dest = Path.Combine(Path.Combine(dst, "Photos"), Path.GetFileName(file));
                    String path = Path.Combine(Path.Combine(src, "Photos"), Path.GetFileName(file));
                    if (!Directory.Exists(Path.GetDirectoryName(dest))) Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    try
                    {
                        File.Move(path, dest);
                        Console.WriteLine("[{0}] moved.", path);
                    }
                    catch
                    {
                        // The failure line is printed in red, and the colour is then set to white
                        // rather than to whatever it was before.
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine("[{0}] not moved or already exists.", path);
                        Console.ForegroundColor = ConsoleColor.White;
                    }
                }
            }
            catch { }
            try
            {
                string[] files = Directory.GetFileSystemEntries(Path.Combine(src, "Videos"));
                for (int i = 0; i < files.Length; i++)
                {
                    String file = files[i];
                    String dest = Path.Combine(Path.Combine(dst, "Videos"), Path.GetFileName(file));
                    String path = Path.Combine(Path.Combine(src, "Videos"), Path.GetFileName(file));
                    if (!Directory.Exists(Path.GetDirectoryName(dest))) Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    try
                    {
                        File.Move(path, dest);
                        Console.WriteLine("[{0}] moved.", path);
                    }
                    catch
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine("[{0}] not moved or already exists.", path);
                        Console.ForegroundColor = ConsoleColor.White;
                    }
                }
            }
            catch { }
            try
            {
                Directory.Delete(Path.Combine(src, "Photos"));
            }
            catch { }
            try
            {
                Directory.Delete(Path.Combine(src, "Videos"));
            }
            catch { }
            try
            {
                Directory.Delete(src);
            }
            catch { }
        }
        /// <summary>
        /// Replaces the field with a fresh parse of the file, creating the file empty if missing,
        /// and skips blank lines. Each remaining line is split at '=' into at most three parts: key
        /// before the first '=', title up to the second, so "a=b=c" yields a=b and the rest is
        /// dropped. A non-empty line without '=' throws IndexOutOfRangeException and a repeated key
        /// throws ArgumentException, both passed to the caller.
        /// </summary>
        private static void read_dict()
        {
            dictionary = new Dictionary<string, string>();
            String location = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            FileStream fs = new FileStream(Path.Combine(location, "dictionary"), FileMode.OpenOrCreate);
            StreamReader sr = new StreamReader(fs);
            List<String> original = new List<string>();
            String val = sr.ReadLine();
            while (val != null)
            {
                if (val == "")
                    val = sr.ReadLine();
                else
                {
                    original.Add(val);
                    val = sr.ReadLine();
                }
            }
            // The stream is closed before parsing, so a line that throws below does not leave the
            // file open for the next writer.
            fs.Dispose();
            foreach (String line in original)
            {
                char[] splitter = { '=' };
                String[] splitted = line.Split(splitter, 3);
                dictionary.Add(splitted[0], splitted[1]);
            }
        }
        /// <summary>
        /// Skips the names FRAPS, DICTIONARY and THUMBS, ignoring case, for which createDirs made
        /// no folders.
        /// </summary>
        private static void move_all_apps(List<String> apps)
        {
            foreach (String app in apps)
                if (is_not_excluded(app))
                {
                    move_app(app);
                }
        }
        /// <summary>
        /// Rescans the executable's folder and moves every non-folder whose name prefix equals app,
        /// ignoring case, into app\Photos when the extension contains JPG, BMP or PNG, or into
        /// app\Videos when it contains MP4, WMV, FLV or AVI; other files stay. Example: "abc
        /// 01.png" has prefix "abc" and goes to abc\Photos\abc 01.png. Directory.Move also moves
        /// single files; it fails when the target exists or its folder is missing, which is
        /// reported per file.
        /// </summary>
        private static void move_app(String app)
        {
            String path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            String[] files = Directory.GetFileSystemEntries(path);
            foreach (String file in files)
            {
                if (!isDir(translate(file)))
                    if (partialfile(Path.GetFileName(file)).ToUpper() == app.ToUpper())
                    {
                        if (Path.GetExtension(file).ToUpper().Contains("JPG")
                             || Path.GetExtension(file).ToUpper().Contains("BMP")
                             || Path.GetExtension(file).ToUpper().Contains("PNG"))
                        {
                            try
                            {
                                Directory.Move(file, Path.Combine(Path.Combine(Path.Combine(path, app), "Photos"), Path.GetFileName(file)));
                                Console.WriteLine("[{0}] moved.", file);
                            }
                            catch { Console.WriteLine("[{0}] not moved or already exists", file); }
                        }
                        else if
                            (Path.GetExtension(file).ToUpper().Contains("MP4")
                             || Path.GetExtension(file).ToUpper().Contains("WMV")
                             || Path.GetExtension(file).ToUpper().Contains("FLV")
                             || Path.GetExtension(file).ToUpper().Contains("AVI"))
                        {
                            try
                            {
                                Directory.Move(file, Path.Combine(Path.Combine(Path.Combine(path, app), "Videos"), Path.GetFileName(file)));
                                Console.WriteLine("[{0}] moved.", file);
                            }
                            catch { Console.WriteLine("[{0}] not moved or already exists", file); }
                        }
                    }
            }
        }
        /// <summary>
        /// Treats a path as a folder when listing its subfolders succeeds; for a file path or a
        /// missing path the call throws IOException or its subclass DirectoryNotFoundException,
        /// giving false. Other exceptions, such as access being denied, are not caught and reach
        /// the caller.
        /// </summary>
        private static bool isDir(string path)
        {
            bool isDir = false;

            // try get directories
            try
            {
                Directory.GetDirectories(path);
                isDir = true;
            }
            catch (IOException)
            {
                isDir = false;
            }
            return isDir;
        }
        /// <summary>
        /// For each prefix other than FRAPS, DICTIONARY and THUMBS, ignoring case, creates the
        /// folder under the executable's folder with Photos and Videos inside, skipping any that
        /// exist, so running it again creates nothing new.
        /// </summary>
        private static void createDirs(List<String> apps)
        {
            String path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            foreach (String dir in apps)
            {
                if (!Directory.Exists(Path.Combine(path, dir)))
                {
                    if (dir.ToUpper() != "FRAPS" && dir.ToUpper() != "DICTIONARY" && dir.ToUpper() != "THUMBS") Directory.CreateDirectory(Path.Combine(path, dir));
                }
                if (!Directory.Exists(Path.Combine(Path.Combine(path, dir), "Photos")))
                {
                    if (dir.ToUpper() != "FRAPS" && dir.ToUpper() != "DICTIONARY" && dir.ToUpper() != "THUMBS")
                        Directory.CreateDirectory(Path.Combine(Path.Combine(path, dir), "Photos"));
                }
                if (!Directory.Exists(Path.Combine(Path.Combine(path, dir), "Videos")))
                {
                    if (dir.ToUpper() != "FRAPS" && dir.ToUpper() != "DICTIONARY" && dir.ToUpper() != "THUMBS")
                        Directory.CreateDirectory(Path.Combine(Path.Combine(path, dir), "Videos"));
                }
            }
        }
        /// <summary>
        /// Returns its input unchanged except for a case-insensitive exact match of
        /// "dirt3_application", which becomes "Dirt 3"; a full path matches only if it is that
        /// exact text.
        /// </summary>
        private static String translate(String fileName)
        {
            String tran = fileName;
            if (fileName.ToUpper() == "dirt3_application".ToUpper())
                tran = "Dirt 3";
            return tran;
        }
        /// <summary>
        /// Collects distinct name prefixes of non-folder entries in first-seen order: "abc 01.jpg"
        /// and "abc.avi" both give "abc", and "Thumbs.db" gives "Thumbs", which later steps skip.
        /// The duplicate check is case-sensitive, so "ABC 1.jpg" adds a separate "ABC".
        /// </summary>
        private static List<String> applications(String[] files)
        {
            List<String> apps = new List<String>();
            foreach (String dir in files)
            {
                if (!isDir(dir))
                {
                    if (!apps.Contains(partialfile(Path.GetFileName(dir))))
                        apps.Add(partialfile(Path.GetFileName(dir)));
                }
            }
            return apps;
        }
        /// <summary>
        /// Keeps the full paths of the entries that isDir reports as folders, in listing order.
        /// </summary>
        private static List<String> directories(String[] files)
        {
            List<String> dirs = new List<String>();
            foreach (String dir in files)
            {
                if (isDir(dir))
                {
                    dirs.Add(dir);
                }
            }
            return dirs;
        }
        /// <summary>
        /// Returns the text before the first space or dot, or the whole name when neither occurs:
        /// Split with a limit of 2 gives "abc" for "abc 01.jpg" and "dictionary" for "dictionary".
        /// A name starting with a dot gives an empty prefix.
        /// </summary>
        private static String partialfile(String file)
        {
            char[] separators = { ' ', '.' };
            String[] parts = file.Split(separators, 2);
            return parts[0];
        }
        /// <summary>
        /// True unless the name equals FRAPS, DICTIONARY or THUMBS ignoring case; createDirs
        /// repeats the same three checks inline.
        /// </summary>
        private static Boolean is_not_excluded(String app)
        {
            if (app.ToUpper() != "FRAPS" && app.ToUpper() != "DICTIONARY" && app.ToUpper() != "THUMBS")
                return true;
            else
                return false;
        }
    }
}
