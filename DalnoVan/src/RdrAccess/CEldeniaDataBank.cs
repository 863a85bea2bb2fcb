/*
 * Holds a 4096-byte user table that is either 256 basic records of 16 bytes (hand key family) or
 * extended records of ELDENIA_LEN_EXT_USER_REC bytes (hand punch family). A record is treated as
 * present unless its first byte is 0xFF, and counting stops at the first absent record, so users
 * are expected to fill the table from index 0 without gaps. The reader family set through
 * SetReaderFamily or ResetUserIterator decides which layout every count, get, set and append uses;
 * any other family makes them fail or return 0. ResetUserIterator, then HasNextUser, then the
 * Get/SetCurrent methods walk the records in order. Set and Get copy the whole bank in or out.
 */
namespace DalnoVan.RdrAccess
{
    public class CEldeniaDataBank : CEldeniaRawData
    {
        #region private_member_data
        /// <summary>
        /// 256 basic records of 16 bytes fill exactly these 4096 bytes.
        /// </summary>
        private const int LEN_DATA_BANK = 4096;
        private const int MAX_BASIC_USERS = 256;
        private const int LEN_BASIC_USER_REC = 16;
        /// <summary>
        /// Marker in a record's first byte meaning the slot is empty. The constructor fills the
        /// whole bank with it.
        /// </summary>
        private const byte USER_ABSENT = 0xFF;

        private ELDENIA_FAMILY mReaderFamily;
        /// <summary>
        /// Index of the record the iterator is on. ResetUserIterator sets it to -1 so that the
        /// first HasNextUser call checks record 0.
        /// </summary>
        private int mCurrentUserIndex;
        #endregion

        #region Constructor_and_Destructor
        public unsafe CEldeniaDataBank()
            : base(LEN_DATA_BANK, LEN_DATA_BANK)
        {
            bool constructorIsOK = false;
            try
            {
                mReaderFamily = ELDENIA_FAMILY.ELDENIA_FAMILY_UNKNOWN;
                for (int i = 0; i < LEN_DATA_BANK; i++)
                {
                    // An all-0xFF bank makes every count return 0, HasUsers return 0 and
                    // HasNextUser return false.
                    this.data[i] = USER_ABSENT;
                }
                constructorIsOK = true;
            }
            finally
            {
                if (!constructorIsOK)
                {
                    //call destructor for the members constructed
                    Dispose();
                }
            }
        }
        #endregion

        #region public_methods
        public void SetReaderFamily(ELDENIA_FAMILY aReaderFamily)
        {
            mReaderFamily = aReaderFamily;
        }

        public ELDENIA_FAMILY GetReaderFamily()
        {
            return mReaderFamily;
        }

        public int MaxBasicUsers()
        {
            return MAX_BASIC_USERS;
        }

        public int MaxExtendedUsers()
        {
            // Integer division, so any partial record left at the end of the 4096 bytes is
            // ignored.
            return LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC;
        }

        public unsafe int CurrentBasicUserCount()
        {
            int userCount = 0;

            // Returns 0 for any other family even if the bank holds data, because the 16-byte
            // record stride is only valid for hand key readers.
            if (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY == mReaderFamily)
            {
                 byte* pUserStatus = data;
                 // Scans the first byte of each 16-byte record. For example, records 0 and 1
                 // present and record 2 at 0xFF gives 2. A full table stops at 256 instead of
                 // reading past the bank.
                 while (USER_ABSENT != *pUserStatus)
                 {
                      userCount++;
                      pUserStatus = pUserStatus + LEN_BASIC_USER_REC;
                      if (MAX_BASIC_USERS <= userCount)
                      {
                           break;
                      }
                 }
            }

            return userCount;
        }

        public unsafe int CurrentExtendedUserCount()
        {
            int userCount = 0;

            if (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDPUNCH == mReaderFamily)
            {
                 int maxUsers = LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC;
                 // Guards against an extended record length larger than the bank, which would give
                 // maxUsers of 0.
                 if (0 < maxUsers)
                 {
                      byte* pExtUserStatus = data;
                      while (USER_ABSENT !=
                          *(pExtUserStatus + (ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC * userCount)))
                      {
                           userCount++;
                           if (maxUsers <= userCount)
                           {
                                break;
                           }
                      }
                 }
            }

            return userCount;
        }

        public void ResetUserIterator(ELDENIA_FAMILY aReaderFamily)
        {
            mReaderFamily = aReaderFamily;
            // Call this before iterating. Without it, the index keeps its previous value, which is
            // 0 on a new object, and the walk would start at record 1.
            mCurrentUserIndex = -1;
        }

        // If there is a next user the value of mCurrentUserIndex is incremented. If there is no next user then 
        // return false with out changing mCurrentUserIndex value.
        public unsafe bool HasNextUser()
        {
            int maxUsers;
            int maxIndex;
            bool result = false;

            switch (mReaderFamily)
            {
            case ELDENIA_FAMILY.ELDENIA_FAMILY_HANDPUNCH:
                maxUsers = LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC;
                maxIndex = maxUsers - 1;
                // Moves on only if a next slot exists and its first byte is not 0xFF. For example,
                // with records 0 and 1 present, calls after a reset return true, true, false, and
                // the index stays at 1.
                if ((mCurrentUserIndex < maxIndex) &&
                    (USER_ABSENT !=
                     this.data[(mCurrentUserIndex + 1) * ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC]))
                {
                    mCurrentUserIndex++;
                    result = true;
                }
                break;

            case ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY:
                maxUsers = MAX_BASIC_USERS;
                maxIndex = maxUsers - 1;
                if (mCurrentUserIndex < maxIndex &&
                    (USER_ABSENT !=
                     this.data[(mCurrentUserIndex + 1) * LEN_BASIC_USER_REC]))
                {
                    mCurrentUserIndex++;
                    result = true;
                }
                break;

            case ELDENIA_FAMILY.ELDENIA_FAMILY_UNKNOWN:
            default:
                break;
            }
            return result;
        }

        public ELDENIA_USER_RECORD GetCurrentBasicUser()
        {
            // Uses the index that HasNextUser last advanced to. It returns null when the family is
            // not hand key.
            return GetBasicUserAt(mCurrentUserIndex);
        }

        public bool SetCurrentBasicUser(ELDENIA_USER_RECORD pBasicUser)
        {
            return SetBasicUserAt(mCurrentUserIndex, pBasicUser);
        }

        public unsafe bool SetBasicUserAt(int recordIndex, ELDENIA_USER_RECORD pBasicUser)
        {
            bool result = false;
            // Rejects indexes of 256 or more and any family other than hand key. In both cases
            // nothing is written and the result is false.
            if ((recordIndex < MAX_BASIC_USERS) &&
                (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY == mReaderFamily))
            {
                CEldeniaUserRecord userRecord = new CEldeniaUserRecord(pBasicUser);
                // Serialises the record straight into its 16-byte slot. Success means ToBinary
                // returned 1.
                result = (1 == userRecord.ToBinary(this.data + (recordIndex * LEN_BASIC_USER_REC)));
            }
            return result;
        }

        public unsafe ELDENIA_USER_RECORD GetBasicUserAt(int recordIndex)
        {
            ELDENIA_USER_RECORD result = null;
            if ((recordIndex < MAX_BASIC_USERS) &&
                (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY == mReaderFamily))
            {
                // A new record is filled from the slot's bytes. The bank itself is not changed.
                result = new ELDENIA_USER_RECORD();
                CEldeniaUserRecord userRecord = new CEldeniaUserRecord(result);
                userRecord.FromBinary(this.data + (recordIndex * LEN_BASIC_USER_REC));
            }
            return result;
        }

        public bool AppendBasicUser(ELDENIA_USER_RECORD pBasicUser)
        {
            bool result = false;
            // Writes into the first empty slot, right after the contiguous users. When the family
            // is not hand key the count is 0, but SetBasicUserAt then refuses, so the result is
            // false.
            int userCount = CurrentBasicUserCount();
            if (userCount < MAX_BASIC_USERS)
            {
                result = SetBasicUserAt(userCount, pBasicUser);
            }
            return result;
        }

        public ELDENIA_EXT_USER_RECORD GetCurrentExtendedUser()
        {
            return GetExtendedUserAt(mCurrentUserIndex);
        }

        public bool SetCurrentExtendedUser(ELDENIA_EXT_USER_RECORD pExtendedUser)
        {
            return SetExtendedUserAt(mCurrentUserIndex, pExtendedUser);
        }

        /// <summary>
        /// Returns false when the index or family check fails and nothing is written.
        /// </summary>
        public unsafe bool SetExtendedUserAt(int recordIndex, ELDENIA_EXT_USER_RECORD pExtendedUser)
        {
            bool result = false;
            if ((recordIndex < (LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC)) &&
                (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDPUNCH == mReaderFamily))
            {
                // Each extended record starts at index times ELDENIA_LEN_EXT_USER_REC bytes into
                // the bank.
                byte* pRecord = this.data + (ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC * recordIndex);
                CEldeniaExtUserRecord userRecord = new CEldeniaExtUserRecord(pExtendedUser);
                result = (1 == userRecord.ToBinary(pRecord));
            }
            return result;
        }

        public unsafe ELDENIA_EXT_USER_RECORD GetExtendedUserAt(int recordIndex)
        {
            ELDENIA_EXT_USER_RECORD result = null;
            if ((recordIndex < (LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC)) &&
                (ELDENIA_FAMILY.ELDENIA_FAMILY_HANDPUNCH == mReaderFamily))
            {
                result = new ELDENIA_EXT_USER_RECORD();
                byte* pRecord = this.data + (ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC * recordIndex);
                CEldeniaExtUserRecord userRecord = new CEldeniaExtUserRecord(result);
                userRecord.FromBinary(pRecord);
            }
            return result;
        }

        public bool AppendExtendedUser(ELDENIA_EXT_USER_RECORD pExtendedUser)
        {
            bool result = false;
            // Writes at the first empty extended slot. It is refused when the table is full or the
            // family is not hand punch.
            int userCount = CurrentExtendedUserCount();
            if (userCount < (LEN_DATA_BANK / ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC))
            {
                result = SetExtendedUserAt(userCount, pExtendedUser);
            }
            return result;
        }

        public unsafe int HasUsers()
        {
             int returnValue;

             // Looks only at the first byte of record 0: 1 if that slot is occupied, otherwise 0.
             // It is the same for both families.
             if (USER_ABSENT == *this.data)
             {
                  returnValue = 0;
             }
             else
             {
                  returnValue = 1;
             }

             return returnValue;
        }

        public unsafe bool Set(byte[] aDataBank)
        {
            bool result = false;
            // The array must be exactly 4096 bytes long. Any other length returns false and leaves
            // the bank unchanged.
            if (aDataBank.Length == LEN_DATA_BANK)
            {
                for (int i = 0; i < LEN_DATA_BANK; i++)
                {
                    this.data[i] = aDataBank[i];
                }
                result = true;
            }
            return result;
        }

        public unsafe byte[] Get()
        {
            // Returns a fresh managed copy, so changes to the array do not reach the bank.
            byte[] newDataBank = new byte[LEN_DATA_BANK];
            for (int i = 0; i < LEN_DATA_BANK; i++)
            {
                newDataBank[i] = this.data[i];
            }
            return newDataBank;
        }
        #endregion
    }
}
