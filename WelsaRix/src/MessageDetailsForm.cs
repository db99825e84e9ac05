/*
 * Shows the details of the message whose id is in Session.MessageIdSelected, with one scaled
 * preview per page. Form_Load first removes the previous message's picture boxes, then fills the
 * detail labels from the XML the database returns, then builds the previews. For the previews, the
 * message bytes are written to <id>.tif in the connector's images folder. Each TIFF frame is then
 * scaled to 280 pixels high and saved beside it as <id>-<n>.jpg, and a picture box naming that
 * file is added for each page. The same height drives both scaling and box spacing, so the
 * previews stack one below another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using obleVex;
using System.Xml;

namespace WelsaRix
{
    /// <summary>
    /// Device form that shows the details and page previews of the selected fax message.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot("form")]
    public class MessageDetailsForm : obleVex.Form
    {
        /// <summary>
        /// Target height of each preview in pixels and the vertical step between picture boxes;
        /// changing it changes both.
        /// </summary>
        private int intImgHeight = 280;

        /// <summary>
        /// Loads the details and page previews of the selected message.
        /// </summary>
        public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            long intMessageId = 0;

            responseForm = this;

            try
            {
                // Previews from an earlier message are removed before new ones are added;
                // otherwise boxes left from that message would stay on the form.
                intMessageId = mediator.Session.MessageIdSelected;

                //-- Clear picture box
                ClearPictureBox();

                //-- Get message details
                GetMessageDetails(intMessageId);

                //-- Generate picture box
                //-- Get picture
                GeneratePictureBox(intMessageId);

                sendChangesOnly = false;

                //-- Must be set to true in order to trigger the function
                Refresh = BoolOptions.True;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MessageDetailsForm.cs: Form_Load]Exception: {0}", ex.Message);
            }

            // Errors are only logged, so the form is always shown, possibly with empty labels or
            // without previews.
            return true;
        }

        /// <summary>
        /// Generate the MessageDetailsForm picture box
        /// </summary>
        private void GeneratePictureBox(long messageId)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            int imgCount = 0;
            bool isByteArrayValid = false;
            string strFilePath = string.Empty;
            string[] SizeVal = { string.Empty };
            int intWidth;
            int intHeight;
            Picturebox PictureboxAddto;

            try
            {
                // A null byte array from the database means no TIFF is written and no preview is
                // shown. A write failure is logged but still reports success, so the read in
                // ConvertTiffToJpeg fails and imgCount stays 0.
                isByteArrayValid = byteArrayToTiff(mediator.Database.GetMessageByte(messageId), ref strFilePath, messageId.ToString());
                if (isByteArrayValid)
                {
                    SizeVal = ConvertTiffToJpeg(strFilePath, ref imgCount);

                    for (int i = 0; i < imgCount; i++)
                    {
                        // Each entry is "width;height" from ConvertTiffToJpeg. If conversion
                        // stopped part way, imgCount already holds the frame count but later
                        // entries are null, so Split throws and only the boxes added so far
                        // remain.
                        intWidth = Convert.ToInt16(SizeVal[i].Split(';')[0]);
                        intHeight = Convert.ToInt16(SizeVal[i].Split(';')[1]);

                        PictureboxAddto = new Picturebox();
                        PictureboxAddto.Id = "pbMsgDetails" + i;
                        PictureboxAddto.Width = intWidth;
                        PictureboxAddto.Height = intHeight;
                        // The file name matches the "<id>-<i>.jpg" name ConvertTiffToJpeg writes
                        // for this frame.
                        PictureboxAddto.Image = messageId.ToString() + "-" + i + ".jpg";
                        PictureboxAddto.ImageStyleSize = ImageStyleSizes.KeepBestFit;
                        PictureboxAddto.X = 400;
                        // Boxes stack one image height apart, starting at Y 15 and X 400; for a
                        // three-page message Y is 15, 295 and 575.
                        PictureboxAddto.Y = 15 + (intImgHeight * i);

                        ControlsNode.Add(PictureboxAddto);
                    }
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MessageDetailsForm.cs: GeneratePicture]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Clear all the picture box in FMD
        /// </summary>
        private void ClearPictureBox()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;

            try
            {
                // Walks backwards so that removing a control does not shift the ones still to be
                // checked. Only controls whose runtime type name is exactly Picturebox are
                // removed, by Id.
                for (int i = ControlsNode.Count - 1; i >= 0; i--)
                {
                    if (ControlsNode.Control[i].GetType().Name == "Picturebox")
                    {
                        ControlsNode.Remove(ControlsNode.Control[i].Id);
                    }
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MessageDetailsForm.cs: ClearPictureBox]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// This function assigns the label details
        /// </summary>
        private void GetMessageDetails(long messageId)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;

            try
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    string strDetails = string.Empty;
                    strDetails = mediator.Database.GetMessageDetails(messageId);

                    // The details arrive as an XML string; a malformed string or a missing node
                    // throws, and the catch below empties the labels.
                    xmlDoc.LoadXml(strDetails);

                    Panel pnlMsgDetails = (Panel)ControlsNode["pnlMessageDetails"];

                    // Value labels sit at odd positions 1 to 9 in the panel; the creation date is
                    // at 7, before the status at 9.
                    Label lblMsgNoVal = (Label)pnlMsgDetails.ControlsInsidePanel[1];
                    Label lblSubjectVal = (Label)pnlMsgDetails.ControlsInsidePanel[3];
                    Label lblPageCountVal = (Label)pnlMsgDetails.ControlsInsidePanel[5];
                    Label lblStatusVal = (Label)pnlMsgDetails.ControlsInsidePanel[9];
                    Label lblCreationDateVal = (Label)pnlMsgDetails.ControlsInsidePanel[7];

                    lblMsgNoVal.Text = xmlDoc.SelectSingleNode(@"/MessageDetails/MessageNo").InnerText;
                    lblSubjectVal.Text = xmlDoc.SelectSingleNode(@"/MessageDetails/Subject").InnerText;
                    // Only the first TransactionDetails node's PageCount is shown.
                    lblPageCountVal.Text = xmlDoc.SelectSingleNode(@"/MessageDetails/Transactions/TransactionDetails/PageCount").InnerText;
                    lblStatusVal.Text = xmlDoc.SelectSingleNode(@"/MessageDetails/Status").InnerText;
                    // The date is parsed with the current culture and shown on a 12-hour clock, so
                    // hour 14 appears as 02 followed by the PM designator.
                    lblCreationDateVal.Text = Convert.ToDateTime(xmlDoc.SelectSingleNode(@"/MessageDetails/CreatedDate").InnerText).ToString("yyyy-MM-dd hh:mm:ss tt");
                }
                catch (Exception ex)
                {
                    mediator.log.ErrorFormat("[MessageDetailsForm.cs: GetMessageDetails]Exception: {0}", ex.Message);
                    // The value labels are emptied so the previous message's details are not shown.
                    Panel pnlMsgDetails = (Panel)ControlsNode["pnlMessageDetails"];
                    for (int i = 1; i <= 9; i += 2)
                        ((Label)pnlMsgDetails.ControlsInsidePanel[i]).Text = string.Empty;
                }
            }
            finally
            {
                mediator.log.Debug("[MessageDetailsForm.cs: GetMessageDetails]End");
            }
        }

        /// <summary>
        /// Convert byte array to tif file
        /// </summary>
        private bool byteArrayToTiff(byte[] byteArrayIn, ref string strFilePath, string strMsgId)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            bool isSuccess = true;

            try
            {
                // Returning false here is the only way the caller is told to skip the previews.
                if (byteArrayIn == null)
                {
                    isSuccess = false;
                    return isSuccess;
                }

                // The connector's images folder, which the response reads the page images from.
                string strFolderPath = ConnectorInfo.GetImagesPath(mediator.GetType()) + @"\";
                // The file is named after the message id, so each message reuses its own file; an
                // existing file is deleted and rewritten.
                strFilePath = strFolderPath + @"\" + strMsgId + ".tif";

                if (!System.IO.Directory.Exists(strFolderPath))
                {
                    DirectoryInfo diTemp = Directory.CreateDirectory(strFolderPath);
                }

                MemoryStream mStream = new MemoryStream(byteArrayIn);

                if (System.IO.File.Exists(strFilePath))
                {
                    System.IO.File.Delete(strFilePath);
                }

                System.IO.File.WriteAllBytes(strFilePath, byteArrayIn);
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MessageDetailsForm.cs: byteArrayToTiff]Exception: {0}", ex.Message);
            }

            return isSuccess;
        }

        /// <summary>
        /// Break down each tiff into jpeg after byte array to tiff and save into a folder
        /// </summary>
        private string[] ConvertTiffToJpeg(string fileName, ref int intTotalFrame)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            string[] retVal = { string.Empty };

            try
            {
                // The bytes are read into a MemoryStream first, so the decoded image is not tied
                // to the file on disk.
                using (Image image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
                {
                    // The first frame dimension is used; for a multi-page TIFF its frame count is
                    // the number of pages.
                    FrameDimension frameDimension = new FrameDimension(image.FrameDimensionsList[0]);
                    intTotalFrame = image.GetFrameCount(frameDimension);
                    retVal = new string[intTotalFrame];

                    for (int i = 0; i < intTotalFrame; i++)
                    {
                        // Selecting the frame makes the draw in ScaleImage use that page.
                        image.SelectActiveFrame(frameDimension, i);

                        using (Image imgTemp = ScaleImage(image, intImgHeight))
                        {
                            // Recorded before the JPEG is saved, so an entry exists for each frame
                            // reached; GeneratePictureBox parses it back with Split(';').
                            retVal[i] = imgTemp.Width + ";" + imgTemp.Height;

                            using (Bitmap bmp = new Bitmap(imgTemp))
                            {
                                string strFilePath;
                                // The JPEG is saved beside the TIFF as <name>-<frame>.jpg, the
                                // same name GeneratePictureBox gives each picture box.
                                strFilePath = String.Format(@"{0}\{1}-{2}.jpg", Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName), i);

                                if (System.IO.File.Exists(strFilePath))
                                {
                                    System.IO.File.Delete(strFilePath);
                                }

                                using (FileStream jpeg = File.Create(strFilePath))
                                    bmp.Save(jpeg, ImageFormat.Jpeg);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MessageDetailsForm.cs: ConvertTiffToJpeg]Exception: {0}", ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Adjust picture width and height
        /// </summary>
        private static Image ScaleImage(Image image, int maxHeight)
        {
            // Width is scaled by the same factor, so the aspect ratio is kept; smaller pages are
            // scaled up as well as larger ones down. Example: an 800 by 560 page gives zoom 0.5
            // and a 400 by 280 bitmap. The caller disposes the returned bitmap.
            var zoom = (double)maxHeight / image.Height;
            var zoomedWidth = (int)(image.Width * zoom);
            var zoomedHeight = (int)(image.Height * zoom);
            var bitmap = new Bitmap(zoomedWidth, zoomedHeight);

            using (var graph = Graphics.FromImage(bitmap))
            {
                graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                graph.DrawImage(image, new Rectangle(0, 0, zoomedWidth, zoomedHeight));
            }

            return bitmap;
        }

        /// <summary>
        /// Actions when cancel button is clicked.
        /// </summary>
        public bool cancel_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            // Goes to the form named by the request's Target without changing anything in the
            // session.
            Form newForm = mediator.FormsManager[curRequest.Target, true];

            responseForm = newForm;
            sendChangesOnly = false;
            return true;
        }
    }
}
