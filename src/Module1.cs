using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;

namespace FilesGen
{
    internal static class Module1
    {
        [STAThread()]
        public static void Main()
        {
            string comment = null;

            // This is the starting project to generate the nodes, elements and bcs data files
            // for finite element solvers
            // The data files nodes.txt, elements.txt, bcs.txt and domains.txt
            // hold the lines copied from the input grid file
            // The input grid file is a Comsol grid file
            Console.WriteLine("Type the name of the comsol mesh file:");
            string infile = Console.ReadLine();

            StreamReader gridfile = new StreamReader(infile);

            // Data files to contain the nodes, elements, domains and boundary elements
            StreamWriter nodesfile = new StreamWriter("nodes.txt", false);
            StreamWriter bcsfile = new StreamWriter("bcs.txt", false);
            StreamWriter elementsfile = new StreamWriter("elements.txt", false);
            StreamWriter domainsfile = new StreamWriter("domains.txt", false);

            string line;
            int i, nbe = 0, ndomains, nel = 0, nnodes = 0;
            line = "";
            // Scans line by line until a line's comment part is exactly "# number of mesh points".
            // The comparison is case-sensitive, and a null comment counts as empty on the first pass.
            // Reaching end of file gives a null line, and the Length access then throws.
            while (Operators.CompareString(comment, "# number of mesh points", false) != 0)
            {
                line = gridfile.ReadLine();

                for (i = 0; i < line.Length; i++)
                {
                    // Only the first '#' on a line is looked at, so comment holds that line's
                    // comment from the '#' to the end of the line.
                    if (line[i] == '#')
                    {
                        comment = line.Substring(i);
                        if (Operators.CompareString(comment, "# number of mesh points", false) == 0)
                        {
                            // Takes the text before the space that precedes '#'. For "412 #
                            // number of mesh points", '#' is at index 4 and Substring(0, 3)
                            // gives "412". A '#' in the first column makes the length -1 and
                            // throws.
                            string count = line.Substring(0, i - 1);
                            // A count that is not numeric throws here.
                            nnodes = Conversions.ToInteger(count);
                        }

                        break;
                    }
                }
            }

            Console.WriteLine("The number of nodes in the mesh:" + Conversions.ToString(nnodes));
            line = "";
            while (line != null && Operators.CompareString(line, "# Mesh point coordinates", false) != 0)
                line = gridfile.ReadLine();
            int kstart = 1;
            int slim = nnodes;
            // Copies exactly nnodes lines unchanged. Fewer lines in the file leave null reads, which
            // are written as empty lines.
            for (i = kstart; i <= slim; i++)
            {
                line = gridfile.ReadLine();
                nodesfile.WriteLine(line);
            }

            line = "";
            // The reader only moves forward, so the 2-node block must come before the 3-node
            // block. Both are found by the same "# number of elements" text, and this wait keeps
            // each count tied to its own block.
            while (line != null && Operators.CompareString(line, "2 # number of nodes per element", false) != 0)
                line = gridfile.ReadLine();

            comment = "";

            while (comment != "# number of elements")
            {
                line = gridfile.ReadLine();
                
                for (i = 0; i < line.Length; i++)
                {
                    if (line[i] == '#')
                    {
                        comment = line.Substring(i);
                        if (Operators.CompareString(comment, "# number of elements", false) == 0)
                        {
                            string count = line.Substring(0, i - 1);
                            nbe = Conversions.ToInteger(count);
                        }

                        break;
                    }
                }
            }

            Console.WriteLine("The number of boundary elements in the mesh:" + Conversions.ToString(nbe));
            // Skips the single line between the count and the first data line. A block whose data
            // follows right after the count would lose its first row.
            line = gridfile.ReadLine();
            kstart = 1;
            slim = nbe;
            for (i = kstart; i <= slim; i++)
            {
                line = gridfile.ReadLine();
                bcsfile.WriteLine(line);
            }

            line = "";
            // Waits for the 3-node element block, or the end of the file. Its count and rows go to
            // elements.txt.
            while (line != null && Operators.CompareString(line, "3 # number of nodes per element", false) != 0)
                line = gridfile.ReadLine();
            comment = "";

            // Get the number of elements in the mesh
            while (comment != "# number of elements")
            {
                line = gridfile.ReadLine();
                
                for (i = 0; i < line.Length; i++)
                {
                    if (line[i] == '#')
                    {
                        comment = line.Substring(i);
                        if (Operators.CompareString(comment, "# number of elements", false) == 0)
                        {
                            string count = line.Substring(0, i - 1);
                            nel = Conversions.ToInteger(count);
                        }

                        break;
                    }
                }
            }

            Console.WriteLine("The number of elements in the mesh:" + Conversions.ToString(nel));
            // Skips one line after the element count, as in the boundary block.
            line = gridfile.ReadLine();

            kstart = 1;
            slim = nel;

            for (i = kstart; i <= slim; i++)
            {
                line = gridfile.ReadLine();
                elementsfile.WriteLine(line);
            }

            line = "";
            comment = "";
            ndomains = 0;

            // Get the number of domains in the mesh
            while (comment != "# number of domains")
            {
                line = gridfile.ReadLine();
                
                for (i = 0; i < line.Length; i++)
                {
                    if (line[i] == '#')
                    {
                        comment = line.Substring(i);
                        if (Operators.CompareString(comment, "# number of domains", false) == 0)
                        {
                            string count = line.Substring(0, i - 1);
                            ndomains = Conversions.ToInteger(count);
                        }

                        break;
                    }
                }
            }

            Console.WriteLine("The number of domains in the mesh:" + Conversions.ToString(ndomains));
            // Skips one line after the domain count before copying ndomains rows.
            line = gridfile.ReadLine();

            kstart = 1;
            slim = ndomains;

            for (i = kstart; i <= slim; i++)
            {
                line = gridfile.ReadLine();
                domainsfile.WriteLine(line);
            }

            // Close flushes the buffered writers. Without it, output files can be empty or cut
            // short.
            gridfile.Close();
            nodesfile.Close();
            bcsfile.Close();
            elementsfile.Close();
            domainsfile.Close();
        }
    }
}
