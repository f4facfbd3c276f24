/*
 * Moves the document's image cache to and from a list of Base64 hashtables that pair each image id
 * with its encoded bytes.
 */
using System;
using System.Collections;
using System.IO;
using DevExpress.Office;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Utils;
using System.Drawing.Imaging;
using DevExpress.Office.Model;
using DevExpress.Office.Utils;

namespace DevExpress.Web.ASPxRichEdit.Export {
    class ImageCacheExporter {
        static string ID_KEY = 0.ToString();
        static string BASE64_KEY = 1.ToString();
        #region ToArrayList
        /// <summary>
        /// Walks ids upward from 1 and stops at the first id with no image, so a gap ends the
        /// export: with images under keys 1, 2 and 4, only 1 and 2 are written.
        /// </summary>
        public static ArrayList ToArrayList(ImageCacheBase cache) {
            ArrayList res = new ArrayList();
            int id = 1;
            OfficeReferenceImage image = cache.GetImageByKey(id);
            while (image != null) {
                 Hashtable item = new Hashtable();
                 ExportHelper.HtAdd(item,
                     JSONCachedImageProperty.Id, id);
                 ExportHelper.HtString(item,
                     JSONCachedImageProperty.Base64EncodedImage,
                     Convert.ToBase64String(image.GetImageBytes(image.RawFormat)));
                 res.Add(item);
                 image = cache.GetImageByKey(++id);
            }
            return res;
        }
        #endregion
        #region FromArrayList
        /// <summary>
        /// Sorts the caller's list in place by id so images are recreated in ascending id order; a
        /// null list is ignored.
        /// </summary>
        public static void FromArrayList(DocumentModel documentModel,
            ArrayList jsonCache)
        {
            if (jsonCache == null) return;
            jsonCache.Sort(new CmpIds());
            foreach (Hashtable image in jsonCache)
                documentModel.CreateImage(new MemoryStream(
                    Convert.FromBase64String((string)image[BASE64_KEY])));
        }
        /// <summary>
        /// The id must be a boxed int, or the cast throws during the sort.
        /// </summary>
        private static int getId(Hashtable elem) { return (int)elem[ID_KEY]; }
        class CmpIds : IComparer {
            int IComparer.Compare(Object x, Object y) {
                return getId((Hashtable) x) - getId((Hashtable) y);
            }
        }
        #endregion
    }
}
