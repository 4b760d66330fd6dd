/*
 * Static import settings shared by every import, plus the list of texture file paths collected so
 * far.
 */
using System;

using System.Collections;

namespace ImportVRML
{
    public class Variables
    {
        public static string OutputDirectory = "";
        public static string InputDirectory = "";

        public static ArrayList TexturesFiles = new ArrayList();

        public static bool bImportTextures = true;

        public static bool bReverseX = false;
        public static bool bReverseY = false;
        public static bool bReverseZ = false;

/// <summary>
/// Adds a path only if no stored path matches it when case is ignored, so "Tex.PNG" and "tex.png"
/// count as one entry.
/// </summary>
public static void AddTexture(string FullPath) {
            
            if(ExistsTexture(FullPath) == false) {
                TexturesFiles.Add(FullPath);
                
            }

        }

        public static bool ExistsTexture(string FullPath) {

            bool bReturn = false;
            foreach(string s in TexturesFiles) {
                if(s.ToLower() == FullPath.ToLower()) {
                    bReturn = true;
                    break;
                }
            }

            return bReturn;
 
        }

    }
}
