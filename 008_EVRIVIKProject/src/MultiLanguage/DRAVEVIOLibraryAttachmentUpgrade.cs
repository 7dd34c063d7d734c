/*
 * Walks the device library from manufacturers through categories and subgroups down to devices,
 * and for each device has a new DeviceAttachmentUpgrade update its attachments for the given
 * language code. Each level asks LibraryManagerDA for the children of one parent by that parent's
 * id. A null list stops only that parent's branch, and the loops over the other parents go on.
 * Calls nest in one order: all manufacturers, then each one's categories, groups and devices.
 */
using System.Collections.ObjectModel;
using EVRIVIK.Library.Model;
using System.Globalization;

namespace EVRIVIK.Project.MultiLanguage
{
    class DRAVEVIOLibraryAttachmentUpgrade
    {
        public static void UpgradeSelectedLibAttachments(string languagecode)
        {
            ObservableCollection<Manufacturer> listManufacturers = LibraryManagerDA.Manufacturers;
            if (listManufacturers == null)
                return;

            foreach (Manufacturer manuf in listManufacturers)
            {
                UpdateDevSSAttachmentsOfManuf(manuf, languagecode);
            }
        }

        public static void UpdateDevSSAttachmentsOfManuf(Manufacturer manuf, string languagecode)
        {
            // Ids are turned into strings with the invariant culture so the lookup key doesn't
            // follow the current culture's number format.
            ObservableCollection<Category> listCategories = LibraryManagerDA.GetAllCategoriesByManufactureId(manuf.ManufaturerId.ToString(CultureInfo.InvariantCulture));
            if (listCategories == null)
                return;
            foreach (Category categ in listCategories)
            {
                UpdateDevSSAttachmentsOfCategory(categ, languagecode);
            }
        }

        public static void UpdateDevSSAttachmentsOfCategory(Category categ, string languagecode)
        {
            ObservableCollection<Subgroup> listGroups = LibraryManagerDA.GetAllGroupsByCategoryId(categ.CategoryId.ToString(CultureInfo.InvariantCulture));
            if (listGroups == null)
                return;
            foreach (Subgroup group in listGroups)
            {
                UpdateDevSSAttachmentsofGroup(group, languagecode);
            }
        }

        public static void UpdateDevSSAttachmentsofGroup(Subgroup group, string languagecode)
        {
            ObservableCollection<Device> listDevices = LibraryManagerDA.GetAllDevicesByGroupId(group.SubgroupId.ToString(CultureInfo.InvariantCulture));
            if (listDevices == null)
                return;
            foreach (Device dev in listDevices)
            {
                // A separate upgrade object is made for each device.
                DeviceAttachmentUpgrade attachmentsUpgrade = new DeviceAttachmentUpgrade(dev);
                attachmentsUpgrade.UpdateAttachments(languagecode);
            }
        }
    }
}
