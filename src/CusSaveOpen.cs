/*
 * Wraps a save dialog and an open dialog behind one set of properties, forwarding each call to
 * whichever dialog the constructor's flag selects. It also remembers the last folder used for each
 * integer key in a static dictionary shared by all instances. The constructor seeds the chosen
 * dialog's start folder from that dictionary, and ShowDialog writes the chosen file's folder back
 * on OK, so the next instance built with the same key opens there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace TorleRo
{
   public class CusSaveOpen
    {
       /// <summary>
       /// Maps a caller-chosen key to the folder of the last file accepted under it; being static,
       /// an entry is seen by every instance built with that key.
       /// </summary>
       public static Dictionary<int, string> DicFilter = new Dictionary<int, string>();

       /// <summary>
       /// Keys of the remembered folders (0 and 21 are used as plain numbers).
       /// </summary>
       public enum KGF_HOW_OPENSAVE
       {
           /// <summary>
           /// Each name after an explicit value counts up by one, so the open keys run 1 to 10 and
           /// the save keys 31 to 39.
           /// </summary>
           KGF_DATA_PST_2_OPEN = 1,
           KGF_DATA_PSS_OPEN_1, KGF_DATA_PSS_OPEN_2, KGF_DATA_PSS_OPEN_3, KGF_DATA_PSS_OPEN_4, KGF_DATA_PSS_OPEN_5,
           KGF_DATA_PST_6_OPEN, KGF_DATA_PST_61_OPEN, KGF_DATA_PST_7_OPEN, KGF_DATA_PST_8_OPEN,
           KGF_DATA_DOC_1_SAVE = 31,
           KGF_DATA_DOC_2_SAVE, KGF_DATA_DOC_3_SAVE, KGF_DATA_DOC_4_SAVE, KGF_DATA_DOC_5_SAVE,
           KGF_DATA_DOC_6_SAVE, KGF_DATA_DOC_61_SAVE, KGF_DATA_DOC_7_SAVE, KGF_DATA_DOC_8_SAVE,
       }

       private int _index = -1;

       private bool _isSave = false;
       /// <summary>
       /// Both dialogs are created for every instance, but only the one picked by _isSave is ever
       /// shown.
       /// </summary>
       SaveFileDialog _svFrm = new SaveFileDialog();

       OpenFileDialog _opFrm = new OpenFileDialog();

       /// <summary>
       /// construtor
       /// </summary>
       /// <param name="index"></param>
       /// <param name="isSave">代表保存，否则代表是open</param>
       public CusSaveOpen(int index,bool isSave)
       {
           _index = index;
           _isSave = isSave;

           if (DicFilter.ContainsKey(_index))
           {
               if (_isSave)
               {
                   // Applied only when the key already has a remembered folder; setting
                   // InitialDirectory after construction replaces it for this instance.
                   _svFrm.InitialDirectory = DicFilter[_index];
               }
               else
               {
                   _opFrm.InitialDirectory = DicFilter[_index];
               }
           }
       }

       public string Filter
       {
           get
           {
               return _isSave ? _svFrm.Filter : _opFrm.Filter;
           }
           set
           {
               if (_isSave)
               {
                   _svFrm.Filter = value;
               }
               else
               {
                   _opFrm.Filter = value;
               }
           }
       }

       public string FileName
       {
           get
           {
               return _isSave ? _svFrm.FileName : _opFrm.FileName;
           }
           set
           {
               if (_isSave)
               {
                   _svFrm.FileName = value;
               }
               else
               {
                   _opFrm.FileName = value;
               }
           }
       }

       public string InitialDirectory
       {
           get
           {
               return _isSave?_svFrm.InitialDirectory:_opFrm.InitialDirectory;
           }
           set
           {
               if (_isSave)
               {
                   _svFrm.InitialDirectory = value;
               }
               else
               {
                   _opFrm.InitialDirectory = value;
               }
           }
       }

       public int FilterIndex
       {
           get
           {
               return _isSave?_svFrm.FilterIndex:_opFrm.FilterIndex;
           }
           set
           {
               if (_isSave)
               {
                   _svFrm.FilterIndex = value;
               }
               else
               {
                   _opFrm.FilterIndex = value;
               }
           }
       }

       public string[] FileNames
       {
           get
           {
               return _isSave?_svFrm.FileNames:_opFrm.FileNames;
           }
       }

       public bool RestoreDirectory
       {
           get
           {
               return _isSave?_svFrm.RestoreDirectory:_opFrm.RestoreDirectory;
           }
           set
           {
               if (_isSave)
               {
                   _svFrm.RestoreDirectory = value;
               }
               else
               {
                   _opFrm.RestoreDirectory = value;
               }
           }
       }

       /// <summary>
       /// Only the open dialog has this option, so in save mode the value is stored but has no
       /// effect on ShowDialog.
       /// </summary>
       public bool Multiselect
       {
           get
           {
               return _opFrm.Multiselect;
           }
           set
           {
               _opFrm.Multiselect = value;
           }
       }

       public DialogResult ShowDialog()
       {
           DialogResult result = _isSave ? _svFrm.ShowDialog() : _opFrm.ShowDialog();
           if (result == DialogResult.OK)
           {
               string file = _isSave ? _svFrm.FileName : _opFrm.FileName;
               // Only an OK with a non-empty name updates the dictionary: for a chosen file
               // data\a.PST the key's entry becomes data, added on first use and overwritten after
               // that.
               if (!string.IsNullOrEmpty(file))
               {
                   string directoryName = Path.GetDirectoryName(file);
                   //记录打开/新建目录

                   if (!DicFilter.ContainsKey(_index))
                   {
                       DicFilter.Add(_index, directoryName);
                   }
                   else
                   {
                       DicFilter[_index] = directoryName;
                   }
               }
           }
           return result;
       }
    }
}
