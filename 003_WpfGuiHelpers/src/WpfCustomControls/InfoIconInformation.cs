/*
 * Turns stored strings into tooltip and icon descriptions for an info icon, and writes them back
 * out as JSON. Each description holds up to three blocks of text plus vector image id and size, a
 * lead text, and an icon type. DeserializeIconInformation reads either a pipe-separated form or
 * JSON, while the serializers only ever write JSON. Both the pipe reader and the serializing
 * overload build their objects through CreateInfoIconInformation, so icon type checking happens in
 * one place.
 */
using System;
using Newtonsoft.Json;

namespace WpfCustomControls
{
    public class InfoIconInformation
    {
        public string? ToolTipText { get; set; }
        public string? ToolTipText1 { get; set; }
        public string? ToolTipVectorImageId { get; set; }
        public int ToolTipVectorImageWidth { get; set; }
        public int ToolTipVectorImageHeight { get; set; }
        public string? ToolTipText2 { get; set; }
        public string? ToolTipVectorImage2Id { get; set; }
        public int ToolTipVectorImageWidth2 { get; set; }
        public int ToolTipVectorImageHeight2 { get; set; }
        public string? ToolTipText3 { get; set; }
        public string? ToolTipVectorImage3Id { get; set; }
        public int ToolTipVectorImageWidth3 { get; set; }
        public int ToolTipVectorImageHeight3 { get; set; }
        public IconTypeEnum IconType { get; set; }

        /// <summary>
        /// Returns null for null input, and also for input that is neither pipe-separated nor JSON
        /// mentioning ToolTipText.
        /// </summary>
        public static InfoIconInformation? DeserializeIconInformation(string? jsonStr)
        {
            if (jsonStr is null)
                return null;

            InfoIconInformation? infoIconInformation = null;

            // A leading pipe marks the positional form. For example, "|Title|Body" splits into
            // ["", "Title", "Body"], so ToolTipText is "Title", ToolTipText1 is "Body", and every
            // later field falls back to null or 0.
            if (jsonStr.StartsWith("|"))
            {
                string[] data = jsonStr.Split('|');
                // Field i of the string feeds parameter i of CreateInfoIconInformation, with index
                // 0 being the empty text before the leading pipe. A missing trailing field becomes
                // null or 0, but a present non-numeric field, even an empty one such as "||",
                // makes int.Parse throw, and this method does not catch it.
                infoIconInformation =
                    CreateInfoIconInformation(
                        data.Length > 1 ? data[1] : null,
                        data.Length > 2 ? data[2] : null,
                        data.Length > 3 ? data[3] : null,
                        data.Length > 4 ? int.Parse(data[4]) : 0,
                        data.Length > 5 ? int.Parse(data[5]) : 0,
                        data.Length > 6 ? data[6] : null,
                        data.Length > 7 ? data[7] : null,
                        data.Length > 8 ? int.Parse(data[8]) : 0,
                        data.Length > 9 ? int.Parse(data[9]) : 0,
                        data.Length > 10 ? data[10] : null,
                        data.Length > 11 ? data[11] : null,
                        data.Length > 12 ? int.Parse(data[12]) : 0,
                        data.Length > 13 ? int.Parse(data[13]) : 0,
                        data.Length > 14 ? int.Parse(data[14]) : 0
                    );
                return infoIconInformation;
            }
            else
            {
                // Text without ToolTipText is not parsed at all and yields null. JSON produced by
                // SerializeIconInformation always contains that property name, so it passes this
                // check.
                if (jsonStr.Contains("ToolTipText"))
                {
                    try
                    {
                        infoIconInformation = JsonConvert.DeserializeObject<InfoIconInformation>(jsonStr);
                    }
                    catch (JsonException)
                    {
                        // Malformed JSON is reported as null rather than thrown. Callers cannot
                        // tell it apart from a null or unrecognised input.
                        infoIconInformation = null;
                    }
                }
                return infoIconInformation;
            }
        }

        public static InfoIconInformation CreateInfoIconInformation(string? toolTipText, string? toolTipText1, string? toolTipVectorImageId, int toolTipVectorImageWidth, int toolTipVectorImageHeight,
                                                                    string? toolTipText2, string? toolTipVectorImage2Id, int toolTipVectorImageWidth2, int toolTipVectorImageHeight2,
                                                                    string? toolTipText3, string? toolTipVectorImage3Id, int toolTipVectorImageWidth3, int toolTipVectorImageHeight3, int iconType)
        {
            // Any integer that IconTypeEnum does not define falls back to InfoIcon. This covers
            // the 0 used when the pipe form omits field 14, unless 0 is itself defined.
            IconTypeEnum iconTypeEnum = IconTypeEnum.InfoIcon;      // Default
            if (Enum.IsDefined(typeof(IconTypeEnum), iconType)) iconTypeEnum = (IconTypeEnum)iconType;
            InfoIconInformation infoIconInformation = new()
            {
                ToolTipText = toolTipText,
                ToolTipText1 = toolTipText1,
                ToolTipVectorImageId = toolTipVectorImageId,
                ToolTipVectorImageWidth = toolTipVectorImageWidth,
                ToolTipVectorImageHeight = toolTipVectorImageHeight,
                ToolTipText2 = toolTipText2,
                ToolTipVectorImage2Id = toolTipVectorImage2Id,
                ToolTipVectorImageWidth2 = toolTipVectorImageWidth2,
                ToolTipVectorImageHeight2 = toolTipVectorImageHeight2,
                ToolTipText3 = toolTipText3,
                ToolTipVectorImage3Id = toolTipVectorImage3Id,
                ToolTipVectorImageWidth3 = toolTipVectorImageWidth3,
                ToolTipVectorImageHeight3 = toolTipVectorImageHeight3,
                IconType = iconTypeEnum
            };
            return infoIconInformation;
        }

        /// <summary>
        /// Builds the object through CreateInfoIconInformation, so an undefined iconType is
        /// replaced by InfoIcon before it is written. It then delegates to the JSON overload.
        /// </summary>
        public static string SerializeIconInformation(string? toolTipText, string? toolTipText1, string? toolTipVectorImageId, int toolTipVectorImageWidth, int toolTipVectorImageHeight,
                                                      string? toolTipText2, string? toolTipVectorImage2Id, int toolTipVectorImageWidth2, int toolTipVectorImageHeight2,
                                                      string? toolTipText3, string? toolTipVectorImage3Id, int toolTipVectorImageWidth3, int toolTipVectorImageHeight3, int iconType)
        {
            InfoIconInformation infoIconInformation =
                 CreateInfoIconInformation(toolTipText,
                                           toolTipText1,
                                           toolTipVectorImageId,
                                           toolTipVectorImageWidth,
                                           toolTipVectorImageHeight,
                                           toolTipText2,
                                           toolTipVectorImage2Id,
                                           toolTipVectorImageWidth2,
                                           toolTipVectorImageHeight2,
                                           toolTipText3,
                                           toolTipVectorImage3Id,
                                           toolTipVectorImageWidth3,
                                           toolTipVectorImageHeight3,
                                           iconType
                                          );
            return SerializeIconInformation(infoIconInformation);
        }

        /// <summary>
        /// Writes JSON with Newtonsoft's default settings, under which IconType is written as its
        /// numeric value. The pipe form is never produced, so saved values come back through the
        /// JSON branch of DeserializeIconInformation.
        /// </summary>
        public static string SerializeIconInformation(InfoIconInformation infoIconInformation)
        {
            var jsonStr = JsonConvert.SerializeObject(infoIconInformation);
            return jsonStr;
        }
    }
}
