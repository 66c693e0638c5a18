/*
 * Tests for FilesGen.exe, which runs inside the test process with its console redirected and reads
 * a COMSOL mesh whose name is typed at its prompt. Each test gets a fresh temporary folder as its
 * working directory, so the data files the program writes land there. Run captures the printed
 * text, and After pulls the expected blocks of lines straight from the sample mesh. The tests
 * check the four data files and printed counts for a good mesh, and the exceptions raised for a
 * missing or truncated one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace FilesGen.Tests
{
    public class Module1Tests : IDisposable
    {
        private readonly string previousFolder = Directory.GetCurrentDirectory();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FilesGen.exe");
        private readonly string meshPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "mesh.mphtxt");

        public Module1Tests()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            // This is restored first so the folder is no longer the working directory when it is
            // deleted with the generated files.
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(folder, true);
        }

        // Runs the program's own entry with the given name typed at its prompt and returns what it printed.
        private string Run(string typed)
        {
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            var output = new StringWriter();
            // The trailing newline ends the typed name so a line read at the prompt returns it
            // whole.
            Console.SetIn(new StringReader(typed + Environment.NewLine));
            Console.SetOut(output);
            try
            {
                AppDomain.CurrentDomain.ExecuteAssembly(exe);
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        // The count lines that follow the n-th (1-based) occurrence of a heading line in the mesh.
        private static string[] After(string[] mesh, string heading, int n, int count)
        {
            // ElementAt throws if the heading occurs fewer than n times. For example, n = 2 picks
            // the index of the second "# Elements" line.
            int at = Enumerable.Range(0, mesh.Length).Where(k => mesh[k] == heading).ElementAt(n - 1);
            return mesh.Skip(at + 1).Take(count).ToArray();
        }

        [Fact]
        public void SplitsMeshIntoTheFourDataFiles()
        {
            string[] mesh = File.ReadAllLines(meshPath);

            string printed = Run(meshPath);

            Assert.Equal(new[]
            {
                "Type the name of the comsol mesh file:",
                "The number of nodes in the mesh:15",
                "The number of boundary elements in the mesh:14",
                "The number of elements in the mesh:16",
                "The number of domains in the mesh:16",
            }, printed.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            // The 15 lines after the coordinates heading match the node count of 15 printed above.
            Assert.Equal(After(mesh, "# Mesh point coordinates", 1, 15), File.ReadAllLines("nodes.txt"));
            Assert.Equal(After(mesh, "# Elements", 2, 14), File.ReadAllLines("bcs.txt"));
            Assert.Equal(After(mesh, "# Elements", 3, 16), File.ReadAllLines("elements.txt"));
            Assert.Equal(After(mesh, "# Domains", 3, 16), File.ReadAllLines("domains.txt"));
            Assert.Equal("10 5", File.ReadLines("bcs.txt").First());
            Assert.Equal("9 14 13", File.ReadLines("elements.txt").Last());
        }

        [Fact]
        public void MissingMeshFileThrowsBeforeAnyDataFileIsWritten()
        {
            File.WriteAllText("nodes.txt", "from an earlier run");

            // The exception passes out through ExecuteAssembly. The untouched nodes.txt shows no
            // data file was opened before the mesh was read.
            Assert.Throws<FileNotFoundException>(() => Run(Path.Combine(folder, "missing.mphtxt")));

            Assert.Equal("from an earlier run", File.ReadAllText("nodes.txt"));
            Assert.False(File.Exists("elements.txt"));
        }

        [Theory]
        [InlineData("# Mesh point coordinates")]
        [InlineData("2 # number of nodes per element")]
        [InlineData("3 # number of nodes per element")]
        public void MeshThatLacksAnAwaitedLineThrowsInsteadOfWaiting(string awaited)
        {
            string[] mesh = File.ReadAllLines(meshPath);
            // TakeWhile drops the awaited line and everything after it, so the cut mesh ends just
            // before that line.
            File.WriteAllLines("cut.mphtxt", mesh.TakeWhile(line => line != awaited));

            Task run = Task.Run(() => Run("cut.mphtxt"));

            // Wait returns false, throwing nothing, while the program still waits for the line.
            var thrown = Assert.Throws<AggregateException>(() => run.Wait(TimeSpan.FromSeconds(30)));
            // Wait wraps the run's exception, so the test checks the inner exception's type.
            Assert.IsType<NullReferenceException>(thrown.InnerException);
        }
    }
}
