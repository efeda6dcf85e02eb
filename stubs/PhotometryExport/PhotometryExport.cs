// Stand-in for the photometry export library (Dial.PhotometryExport): turns luminaires into light
// distribution files named by a file name pattern and writes them. The conversion between formats
// and the rotation belong to the photometry engine; PhotometrySuiteWrapper is a plain stand-in for
// it that passes the content through unchanged.
using System.Collections.Generic;
using System.IO;
using Dial.FilepathGenerator.GenerationPattern;
using Dial.FilepathGenerator.GenerationPattern.Enums;
using Dial.PhotometryExport.Model;
using Dial.PhotometryExport.PhotometrySuiteWrapping;

namespace Dial.PhotometryExport.Model
{
    /// <summary>One light distribution file to write.</summary>
    public class PhotometryFileModel
    {
        /// <summary>Full path of the file, extension included.</summary>
        public string TargetPath { get; set; }
        public PhotometryFileType FileType { get; set; }
        public double RotationAngle { get; set; }

        /// <summary>The lamp's light distribution file as stored in the catalogue.</summary>
        public byte[] Content { get; set; }
    }
}

namespace Dial.PhotometryExport.Import.Structure
{
    public class Importer
    {
        /// <summary>
        /// One model per article × lamp × file type. The name is built from the pattern with
        /// FixtureId = article number and ProductName = article name, then the extension (.ldt, .ies).
        /// Lamps without light distribution file content are left out.
        /// </summary>
        /// <param name="createFolderPerArticle">Writes each article's files into a subfolder named by the pattern.</param>
        /// <param name="numberLamps">Appends _1, _2… to the names of an article with more than one lamp.</param>
        public List<PhotometryFileModel> Parse(List<global::Structure.Article> articles, List<PhotometryFileType> fileTypes, FilenamePattern filenamePattern,
            string exportPath, double rotationAngle, bool createFolderPerArticle, bool numberLamps)
        {
            var models = new List<PhotometryFileModel>();

            foreach (var article in articles)
            {
                string name = filenamePattern.Build(new Dictionary<DynamicPatternOptions, string>
                {
                    { DynamicPatternOptions.FixtureId, article.Number },
                    { DynamicPatternOptions.ProductName, article.Name }
                });
                string folder = createFolderPerArticle ? Path.Combine(exportPath, name) : exportPath;

                for (int i = 0; i < article.Photometries.Count; i++)
                {
                    var content = article.Photometries[i].LdcFile?.BinaryContent;
                    if (content == null || content.Length == 0)
                        continue;

                    string fileName = numberLamps && article.Photometries.Count > 1 ? name + "_" + (i + 1) : name;
                    foreach (var fileType in fileTypes)
                    {
                        models.Add(new PhotometryFileModel
                        {
                            TargetPath = Path.Combine(folder, fileName + GetExtension(fileType)),
                            FileType = fileType,
                            RotationAngle = rotationAngle,
                            Content = content
                        });
                    }
                }
            }

            return models;
        }

        private static string GetExtension(PhotometryFileType fileType)
        {
            return fileType == PhotometryFileType.Ies ? ".ies" : ".ldt";
        }
    }
}

namespace Dial.PhotometryExport.PhotometrySuiteWrapping
{
    /// <summary>
    /// Plain stand-in for the photometry engine's conversion: the content is returned unchanged,
    /// neither converted to the target format nor rotated.
    /// </summary>
    public class PhotometrySuiteWrapper
    {
        public byte[] Convert(byte[] content, PhotometryFileType targetType, double rotationAngle)
        {
            return content;
        }
    }
}

namespace Dial.PhotometryExport.Export
{
    public class PhotometryExporter
    {
        private readonly PhotometrySuiteWrapper _wrapper;

        public PhotometryExporter(PhotometrySuiteWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        /// <summary>Writes each model's file, creating its folder; an existing file is overwritten.</summary>
        public void ExportFiles(List<PhotometryFileModel> models)
        {
            foreach (var model in models)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(model.TargetPath)));
                File.WriteAllBytes(model.TargetPath, _wrapper.Convert(model.Content, model.FileType, model.RotationAngle));
            }
        }
    }
}
