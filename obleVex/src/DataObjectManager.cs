/*
 * Packs the images a form refers to into base64 file nodes keyed by bare file name.
 * ImageFiles.CreateFmlNode walks the form's controls that carry an Image property and joins each
 * image name to the images folder. It then asks ImageFile.CreateFmlNode to read and encode each
 * file. The form's own image goes through CreateFmlNodeWithResize, which substitutes a 32-pixel
 * copy first. Encoding is done by the publishing instance, which must be the concrete Publishing
 * type, and a missing file yields no node rather than an error.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using aldeNex.SerializeHelper;
using aldeNex.Encryption;
using aldeNex.Tracing;
using System.Runtime.InteropServices;

namespace obleVex
{
	/// <summary>
	/// Represents a collection of image files.
	/// </summary>
	[Serializable, XmlRoot("files"), ComVisible(false)]
	public class ImageFiles : FmlDictionary
	{
		/// <summary>
		/// Gets/sets image file elements
		/// </summary>
		[XmlElement("file", typeof(ImageFile))]
		public virtual ImageFile[] File
		{
			// Serialization goes through the dictionary: reading flattens the stored values into
			// an array, and assigning an array refills the dictionary, so the XML 'file' elements
			// and the keyed entries are one set.
			get { return base.ValuesToArray<ImageFile>(); }
			set { base.ArrayToDictionary(value); }
		}
		/// <summary>
		/// Creates form's fml node.
		/// </summary>
		/// <param name="formWithImages">Form object</param>
		/// <param name="imagesFolderPath">Images folder path.</param>
		/// <param name="publishingInst">Publishing instance.</param>
		/// <returns>Files node with image files collection.</returns>
		public static ImageFiles CreateFmlNode(obleVex.Form formWithImages, string imagesFolderPath, calvaRex.IPublishing publishingInst)
		{
			ImageFiles filesRetVal = null;
			// A null form, or a form without a controls node, yields null rather than an empty
			// collection.
			if (formWithImages == null || formWithImages.ControlsNode == null)
			{
				return null;
			}
			IEnumerable<FmlElementBase> imageControlsColl = FmlDictionary
				.GetElementswithProperty(formWithImages.ControlsNode.Control, "Image", "ControlsInsidePanel");

			
			string imagePath = string.Empty;
			string imageFile = string.Empty;
			System.Reflection.PropertyInfo pInfo = null;
			foreach (FmlElementBase ctrl in imageControlsColl)
			{
				// Reset per control so a control with no readable image does not reuse the
				// previous control's path; an empty path fails the File.Exists check inside
				// ImageFile.CreateFmlNode and produces no node.
				imagePath = string.Empty;
				imageFile = string.Empty;
				pInfo = ctrl.GetType().GetProperty("Image");
				if (pInfo != null)
				{
					imageFile = (string)pInfo.GetValue(ctrl, null);
					if (!string.IsNullOrEmpty(imageFile))
					{
						//The JS will look into the Images folders only.
						imagePath = System.IO.Path.Combine(imagesFolderPath, imageFile);
					}
				}
				ImageFile fileNode = obleVex.ImageFile.CreateFmlNode(imagePath, publishingInst);

				// The collection is created as soon as any image-bearing control is visited, so a
				// form whose image controls all point at missing files returns an empty
				// collection, not null.
				if (filesRetVal == null)
				{
					filesRetVal = new ImageFiles();
				}
				if (fileNode != null)
				{
					// Entries are keyed by bare file name, so two controls using the same image
					// share one entry and the later one replaces the earlier.
					filesRetVal[fileNode.Id] = fileNode;
				}
			}

			//	For Forms image add here.
			if (!string.IsNullOrEmpty(formWithImages.Image))
			{
				//The JS will look into the Images folders only.
				imagePath = System.IO.Path.Combine(imagesFolderPath, formWithImages.Image);
				// The form image is sized to 32 pixels, but its node keeps the original file name
				// as Id, so it replaces any control entry with the same name.
				ImageFile fileNode = obleVex.ImageFile.CreateFmlNodeWithResize(imagePath, publishingInst, 32);

				if (filesRetVal == null)
				{
					filesRetVal = new ImageFiles();
				}
				if (fileNode != null)
				{
					filesRetVal[fileNode.Id] = fileNode;
				}
			}

			return filesRetVal;
		}
	}

	/// <summary>
	/// Represents an image file.
	/// </summary>
	[Serializable, XmlRoot("file"), ComVisible(false)]
	public class ImageFile : FmlElementBase
	{
		string _strData = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public ImageFile()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">Element id</param>
		public ImageFile(string id)
			: base(id)
		{
		}
		/// <summary>
		/// Clone the image file instance
		/// </summary>
		/// <returns>File object with cloned data from current instance.</returns>
		public override object Clone()
		{
			ImageFile eObj = (ImageFile)this.MemberwiseClone();
			eObj = (ImageFile)base.Clone();
			return eObj;
		}
		#region ======  Properties ======

		/// <summary>
		/// Gets/sets 'data' Attribute, holds the base64 image data
		/// </summary>
		[XmlAttribute(AttributeName = "data")]
		public virtual string Data
		{
			get { return _strData; }
			set { base.SetPropertyValue<string>(ref _strData, value); }
		}
		#endregion

		/// <summary>
		/// Creates an ImageFile FML object based on the image file.
		/// </summary>
		/// <param name="imageFileName">Name of the image file.</param>
		/// <returns>Image file object</returns>
		public static ImageFile CreateFmlNode(string imageFileName, calvaRex.IPublishing publishingInst)
		{
			// Returns null for a path that does not exist, including the empty path passed for
			// controls without an image.
			if (System.IO.File.Exists(imageFileName))
			{
				// GetBase64Image takes the path by ref, so the original is kept here and the Id is
				// taken from it, not from whatever the call leaves in imageFileName.
				string oldImagefile = imageFileName;				
				return new ImageFile()
				{
					Data = ((calvaRex.Publishing)publishingInst).GetBase64Image(ref imageFileName),
					Id = System.IO.Path.GetFileName(oldImagefile)
				};
			}
			return null;
		}
		/// <summary>
		/// Create image file node.
		/// Used in Controls - Lables,Buttons etc 
		/// Used in Form - Forms image.
		/// </summary>
		/// <param name="imageFileName">Absolute path of the image</param>
		/// <param name="publishingInst">Publishing instance.</param>
		/// <param name="newImageSize">Image Size 32x32</param>
		/// <returns>Image File node object.</returns>
		internal static ImageFile CreateFmlNodeWithResize(string imageFileName, calvaRex.IPublishing publishingInst, int newImageSize)
		{
			ImageFile eImageFile = null;
			try
			{
				if (!System.IO.File.Exists(imageFileName))
				{
					return null;
				}

				//Load image and read its width and height to check the size
				System.Drawing.Image curImage = calvaRex.Publishing.LoadImage(imageFileName);

				//Get correct image with proper preset size, either new resized image or request original image
				string saveImageFile = string.Empty;
				// Derives the cached resized name beside the source, e.g. Images\logo.png becomes
				// Images\logo_32.png; the suffix is the literal 32 whatever newImageSize is.
				string sizedImageFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(imageFileName), 
					string.Format("{0}_32{1}", System.IO.Path.GetFileNameWithoutExtension(imageFileName), System.IO.Path.GetExtension(imageFileName)));

				//If image is exactly of required size, then just send that image
				if (curImage.Width == newImageSize && curImage.Height == newImageSize)
				{
					// Both dimensions must match the target size to send the source unchanged, so
					// a 32x100 image is resized.
					saveImageFile = imageFileName;
				}else if (System.IO.File.Exists(sizedImageFile))
				{
					//If previously resized image is available just use that
					saveImageFile = sizedImageFile;
				}
				else
				{
					//Create resized image and save it and then send that. 
					System.Drawing.Image imageFile32x32 = calvaRex.Publishing.LoadImage32(imageFileName);
					// The resized copy is written to disk so later calls find it in the branch
					// above and skip resizing; an existing cached file is reused even if the
					// source image changed since.
					imageFile32x32.Save(sizedImageFile);
					imageFile32x32.Dispose();
					saveImageFile = sizedImageFile;
				}
				curImage.Dispose();

				//Get base64 image value
				eImageFile = ImageFile.CreateFmlNode(saveImageFile, publishingInst);

				//Removed the folder names.
				eImageFile.Id = System.IO.Path.GetFileName(imageFileName);
			}
			catch (Exception ex)
			{
				// Any failure from loading, resizing, saving or encoding is traced rather than
				// thrown, and eImageFile is then returned, which stays null if the failure came
				// before it was assigned.
				SDKTrace.WriteLineSDK(ex);
			}
			return eImageFile;
		}
	}
}
