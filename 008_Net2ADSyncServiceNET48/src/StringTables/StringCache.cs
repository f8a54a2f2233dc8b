// String table of the AD sync service (class missing from the shipped code): each string worked out from its use -
// logger names, setting keys and defaults (the key the manager writes is the key the service reads), SQL over the Net2 tables, log texts.
namespace StringTables
{
    public static class StringCache
    {
        public static string GetString89() { return "."; }
        public static string GetString149() { return ","; }
        public static string GetString181() { return "AD_SYNCED"; }
        public static string GetString197() { return ""; }
        public static string GetString198() { return "** Not Used **"; }
        public static string GetString199() { return "Sync cards to AD is on but no card, PIN or licence plate attribute is set: it is switched off"; }
        public static string GetString200() { return "A card type is set but no card attribute: the card type is ignored"; }
        public static string GetString201() { return "Leading zeros apply only to cards written to AD: the setting is ignored"; }
        public static string GetString202() { return "Mifare cards are only expected for cards read from an AD attribute: the setting is ignored"; }
        public static string GetString203() { return "The missing-card warning needs a card attribute read from AD: it is switched off"; }
        public static string GetString204() { return "Configuration of the AD sync service:"; }
        public static string GetString205() { return "Licence: {0}"; }
        public static string GetString206() { return "AD attribute of cards: "; }
        public static string GetString207() { return "Cards of any type are written to AD"; }
        public static string GetString208() { return "Cards of type {0} are written to AD"; }
        public static string GetString209() { return "Leading zeros kept in card numbers written to AD: {0}"; }
        public static string GetString210() { return "Mifare card numbers expected: {0}"; }
        public static string GetString211() { return "Card numbers in hexadecimal: {0}"; }
        public static string GetString212() { return "Card numbers with bytes swapped: {0}"; }
        public static string GetString213() { return "Warning for users without card or PIN: {0}"; }
        public static string GetString214() { return "Card type of new cards: {0}"; }
        public static string GetString215() { return "Cards, PINs ('P'), caller IDs ('T') and licence plates ('#') are read from attribute '{0}'"; }
        public static string GetString216() { return "No card attribute is used"; }
        public static string GetString217() { return "AD attribute of licence plates: "; }
        public static string GetString218() { return "Licence plates are written to AD"; }
        public static string GetString219() { return "Licence plates are read from AD"; }
        public static string GetString220() { return "No licence plate attribute is used"; }
        public static string GetString221() { return "AD attribute of PINs: "; }
        public static string GetString222() { return "PINs are written to AD"; }
        public static string GetString223() { return "PINs are read from AD"; }
        public static string GetString224() { return "No PIN attribute is used"; }
        public static string GetString225() { return "AD attribute of caller IDs: "; }
        public static string GetString226() { return "Caller IDs are written to AD"; }
        public static string GetString227() { return "Caller IDs are read from AD"; }
        public static string GetString228() { return "No caller ID attribute is used"; }
        public static string GetString229() { return "Cards of other types than the one set are ignored: {0}"; }
        public static string GetString230() { return "A space is {0}a separator of cards and licence plates"; }
        public static string GetString231() { return "not "; }
        public static string GetString232() { return "After each user the sync waits for the controllers' message queues"; }
        public static string GetString233() { return "The sync does not wait for the controllers' message queues"; }
        public static string GetString234() { return "Pause between users: {0} ms"; }
        public static string GetString235() { return "No card, PIN, licence plate or caller ID attribute: only the users are synced"; }
        public static string GetString236() { return "taken over by the AD user"; }
        public static string GetString237() { return "left with that user (shared)"; }
        public static string GetString238() { return "Licence plates owned by another Net2 user are "; }
        public static string GetString239() { return "."; }
        public static string GetString240() { return "The sync runs at fixed times"; }
        public static string GetString241() { return "Fixed sync times:"; }
        public static string GetString242() { return "  {0}"; }
        public static string GetString243() { return "Sync interval: {0} minutes"; }
        public static string GetString244() { return "Sync timezone: {0}"; }
        public static string GetString245() { return "AD photos are synced from attribute '{0}'"; }
        public static string GetString246() { return "Photos are compared by their hash codes only"; }
        public static string GetString247() { return "AD photos are not synced"; }
        public static string GetString248() { return "Maximum number of failed users per sync run: {0}"; }
        public static string GetString249() { return "Temporary access of users is kept: {0}"; }
        public static string GetString250() { return "Expiry and activation dates: {0}"; }
        public static string GetString251() { return "synced from AD"; }
        public static string GetString252() { return "ignored (kept in Net2)"; }
        public static string GetString253() { return "AD group names compared ignoring case: {0}"; }
        public static string GetString254() { return "Nested AD groups: {0}"; }
        public static string GetString255() { return "Access levels synced only once: {0}"; }
        public static string GetString256() { return "PINs synced only once: {0}"; }
        public static string GetString257() { return "Net2 field holding the AD account name: {0}"; }
        public static string GetString258() { return "Net2 field holding the sync marker: {0}"; }
        public static string GetString259() { return "The Net2 department of synced users is left as it is: {0}"; }
        public static string GetString260() { return "Net2 field '{0}' is written to AD attribute '{1}'"; }
        public static string GetString261() { return "No Net2 fields are written to AD"; }
        public static string GetString262() { return "AD attribute '{0}' is synced to Net2 field '{1}'"; }
        public static string GetString263() { return "No AD attributes are linked to Net2 fields"; }
        public static string GetString264() { return "The Net2 department is the user's AD group"; }
        public static string GetString265() { return "The Net2 department is read from AD attribute '{0}'"; }
        public static string GetString266() { return "The first Net2 department is used when attribute '"; }
        public static string GetString267() { return "' is empty"; }
        public static string GetString268() { return "The user's AD group is the department when attribute '"; }
        public static string GetString269() { return "All users are put in department '{0}'"; }
        public static string GetString270() { return "Disabled AD users: kept active in Net2"; }
        public static string GetString271() { return "Disabled AD users: removed from Net2"; }
        public static string GetString272() { return "Disabled AD users: barred and moved to department '{0}'"; }
        public static string GetString273() { return "Users gone from AD: removed from Net2"; }
        public static string GetString274() { return "Users gone from AD: barred and moved to department '{0}'"; }
        public static string GetString275() { return "Connection to AD: {0}"; }
        public static string GetString276() { return "LDAP"; }
        public static string GetString277() { return "LDAPS (secure)"; }
        public static string GetString278() { return "AD query threads: {0}"; }
        public static string GetString279() { return "AD query time-out: {0} minutes"; }
        public static string GetString280() { return "Alarm user default: {0}, set only once: {1}"; }
        public static string GetString281() { return "Anti-passback user default: {0}, set only once: {1}"; }
        public static string GetString282() { return "Access levels: {0}"; }
        public static string GetString283() { return "one Net2 access level per AD group"; }
        public static string GetString284() { return "individual (per user)"; }
        public static string GetString285() { return "Users of a single AD group get {0}"; }
        public static string GetString286() { return "individual areas"; }
        public static string GetString287() { return "the group's access level"; }
        public static string GetString288() { return "Log flags: {0}"; }
        public static string GetString289() { return "Mail reports: warnings {0}"; }
        public static string GetString290() { return ", activity {0}"; }
        public static string GetString291() { return ", errors {0}"; }
        public static string GetString292() { return ", changes {0}"; }
        public static string GetString293() { return "Mail reports are off"; }
        public static string GetString294() { return "End of configuration"; }
        public static string GetString295() { return "Mail reports are on but none is chosen"; }
        public static string GetString296() { return "Mail reports are off"; }
        public static string GetString297() { return "Starting"; }
        public static string GetString298() { return "Net2 connection ready"; }
        public static string GetString299() { return "The settings are not valid: configure the service with its manager"; }
        public static string GetString300() { return "Net2ADSyncService"; }
        public static string GetString301() { return "Nested AD groups need a full licence: they are switched off"; }
        public static string GetString302() { return "No connection to the Net2 server"; }
        public static string GetString303() { return "Net2 AD sync service stopped"; }
        public static string GetString304() { return "The number of Net2 departments ({0}) exceeds 25"; }
        public static string GetString305() { return ": the licence allows 25 departments"; }
        public static string GetString306() { return "Waiting for the retry after an error"; }
        public static string GetString307() { return "Next sync in {0} seconds"; }
        public static string GetString308() { return "No time for the next sync can be worked out: no further sync is scheduled"; }
        public static string GetString309() { return "No connection to the Net2 server: next try in a minute"; }
        public static string GetString310() { return "The service is stopping: no further sync"; }
        public static string GetString311() { return "Unloading requested: the service stops"; }
        public static string GetString312() { return "Sync run started ({0})"; }
        public static string GetString313() { return "interval"; }
        public static string GetString314() { return "fixed time"; }
        public static string GetString315() { return "Sync run ended"; }
        public static string GetString316() { return "Switched AD server: the next run starts at once"; }
        public static string GetString317() { return "Stopping"; }
        public static string GetString318() { return "Waiting for the running sync to end"; }
        public static string GetString319() { return "Stopped"; }
        public static string GetString320() { return "The Net2 AD sync service was stopped"; }
        public static string GetString321() { return "Net2 AD sync service stopped"; }
        public static string GetString322() { return "DR_AL_"; }
        public static string GetString323() { return "Access level name '{0}' is used twice in Net2"; }
        public static string GetString324() { return "The number of access levels ({0}) has reached the controller limit of 254"; }
        public static string GetString325() { return ": no more access levels can be made"; }
        public static string GetString326() { return "The number of access levels ({0}) is close to the controller limit of 254"; }
        public static string GetString327() { return "The number of access levels ({0}) nears the controller limit of 254"; }
        public static string GetString328() { return "The number of timezones ({0}) has reached the controller limit of 63"; }
        public static string GetString329() { return ": no more timezones can be made"; }
        public static string GetString330() { return "The number of timezones ({0}) is close to the controller limit of 63"; }
        public static string GetString331() { return "The number of timezones ({0}) nears the controller limit of 63"; }
        public static string GetString332() { return "{0} derived access levels found"; }
        public static string GetString333() { return "Empty derived access level '{0}' ({1}) deleted"; }
        public static string GetString334() { return "Empty derived access level '{0}' ({1}) not deleted (state {2})"; }
        public static string GetString335() { return "Derived access level '{0}' ({1}) has {2} users"; }
        public static string GetString336() { return "No empty derived access level could be deleted"; }
        public static string GetString337() { return "Failed to clean up the derived access levels: "; }
        public static string GetString338() { return "{0} AD users to sync: the licence allows 100"; }
        public static string GetString339() { return "No AD users found: nothing is synced"; }
        public static string GetString340() { return "User "; }
        public static string GetString341() { return " cannot be synced to Net2"; }
        public static string GetString342() { return "Too many failed users: the sync run is stopped"; }
        public static string GetString343() { return "{0} users failed"; }
        public static string GetString344() { return ": the sync run is stopped"; }
        public static string GetString345() { return "Sync run failed"; }
        public static string GetString346() { return "Sync run not completed: the changes are not committed"; }
        public static string GetString347() { return "Licence limit reached ({0} times)"; }
        public static string GetString348() { return "Controller limit: "; }
        public static string GetString349() { return " The service stops."; }
        public static string GetString350() { return "Sync error: "; }
        public static string GetString351() { return " Retry in 10 seconds."; }
        public static string GetString352() { return " Retry in 30 seconds."; }
        public static string GetString353() { return "Net2 connection error: {0}"; }
        public static string GetString354() { return "AD server "; }
        public static string GetString355() { return " failed: "; }
        public static string GetString356() { return ". Switched to AD server "; }
        public static string GetString357() { return "."; }
        public static string GetString358() { return "Sync run failed: "; }
        public static string GetString359() { return "\n"; }
        public static string GetString360() { return "Too many errors: the service stops"; }
        public static string GetString361() { return "."; }
        public static string GetString362() { return " (controller limit)."; }
        public static string GetString363() { return "Retry timer elapsed"; }
        public static string GetString364() { return "User "; }
        public static string GetString365() { return " is in more than one AD group: the licence allows one group per user"; }
        public static string GetString366() { return "Controller {0} does not empty its message queue: it is no longer waited for"; }
        public static string GetString367() { return ";"; }
        public static string GetString368() { return "The access means of {0} cannot be parsed (card '{1}', PIN '{2}', licence plate '{3}'): error{4}: {5}"; }
        public static string GetString369() { return "s"; }
        public static string GetString370() { return ", "; }
        public static string GetString371() { return "User {0} has neither a card nor a PIN"; }
        public static string GetString372() { return "No Net2 access level found for the AD groups of user "; }
        public static string GetString373() { return "Department '{0}' created with id {1}"; }
        public static string GetString374() { return "AdSyncService"; }
        public static string GetString375() { return "Barred_AD_Users"; }
        public static string GetString376() { return "Barred_AD_Users"; }
        public static string GetString377() { return "AlarmUser"; }
        public static string GetString378() { return "AntiPassbackUser"; }
        public static string GetString379() { return "UserId"; }
        public static string GetString380() { return "AccessLevelId"; }
        public static string GetString381() { return "AccessLevelName"; }
        public static string GetString382() { return "ADSyncValue"; }
        public static string GetString383() { return "IsSynced"; }
        public static string GetString384() { return "IsHandled"; }
        public static string GetString385() { return "DeterminedPersonalAccessLevel"; }
        public static string GetString386() { return "PhotoMD5Sum"; }
        public static string GetString387() { return "PhotoByteArray"; }
        public static string GetString388() { return "ImageHash"; }
        public static string GetString389() { return "CombinedHash"; }
        public static string GetString390() { return "Cards"; }
        public static string GetString391() { return "LicencePlates"; }
        public static string GetString392() { return "FullUserString"; }
        public static string GetString393() { return "Active"; }
        public static string GetString394() { return "LockDownUser"; }
        public static string GetString395() { return "DepartmentId"; }
        public static string GetString396() { return "DepartmentName"; }
        public static string GetString397() { return "ExpiryDate"; }
        public static string GetString398() { return "ActivationDate"; }
        public static string GetString399() { return "PinCode"; }
        public static string GetString400() { return "{0} synced Net2 users loaded{1}{2}{3}"; }
        public static string GetString401() { return ", 1 of them inactive"; }
        public static string GetString402() { return ", {0} of them inactive"; }
        public static string GetString403() { return ","; }
        public static string GetString404() { return " and"; }
        public static string GetString405() { return " 1 in a barred department"; }
        public static string GetString406() { return " {0} in a barred department"; }
        public static string GetString407() { return "The PIN of new user {0} is used by another Net2 user: it is not set"; }
        public static string GetString408() { return "AD user {0} has neither a first name nor a surname"; }
        public static string GetString409() { return "(no name)"; }
        public static string GetString410() { return "AD user {0} has lost its names: the Net2 names are kept"; }
        public static string GetString411() { return "(no name)"; }
        public static string GetString412() { return "The PIN of user {0} is used by another Net2 user: it is not set"; }
        public static string GetString413() { return "Net2 user {0} has the key of an AD user but is not synced: it is left alone"; }
        public static string GetString414() { return "Access level '{0}' ({1}) for new user {2}"; }
        public static string GetString415() { return "The photo of new user {0} is on the ignore list: it is not synced"; }
        public static string GetString416() { return "New Net2 user {0}"; }
        public static string GetString417() { return "Access level '{0}' ({1}) for user {2}"; }
        public static string GetString418() { return "User "; }
        public static string GetString419() { return " has temporary access: it is kept and the user is not updated"; }
        public static string GetString420() { return " had temporary access: it is revoked and the user is updated"; }
        public static string GetString421() { return "Failed to update user "; }
        public static string GetString422() { return ": "; }
        public static string GetString423() { return "Cards of {0} written to AD"; }
        public static string GetString424() { return "Licence plates of {0} written to AD"; }
        public static string GetString425() { return "Licence plates changed for "; }
        public static string GetString426() { return " "; }
        public static string GetString427() { return "Licence plate "; }
        public static string GetString428() { return " is not added to "; }
        public static string GetString429() { return "Failed to update the licence plates of {0}: {1}"; }
        public static string GetString430() { return "Disabled AD user {0} is removed from Net2"; }
        public static string GetString431() { return "Disabled AD user {0} stays active in Net2"; }
        public static string GetString432() { return "Disabled AD user {0} is barred and moved to the barred department"; }
        public static string GetString433() { return "P"; }
        public static string GetString434() { return "T"; }
        public static string GetString435() { return "#"; }
        public static string GetString436() { return "Cards changed for "; }
        public static string GetString437() { return ", card "; }
        public static string GetString438() { return " type "; }
        public static string GetString439() { return " removed"; }
        public static string GetString440() { return " added"; }
        public static string GetString441() { return "Failed to finish the sync run: {0}"; }
        public static string GetString442() { return "Card "; }
        public static string GetString443() { return " is no longer in conflict"; }
        public static string GetString444() { return "User {0} is no longer in AD: removed from Net2"; }
        public static string GetString445() { return "User "; }
        public static string GetString446() { return " has temporary access: it is revoked"; }
        public static string GetString447() { return "User {0} is no longer in AD: barred and moved to the barred department"; }
        public static string GetString448() { return " {0} of them moved to the barred department;"; }
        public static string GetString449() { return " 1 of them moved to the barred department;"; }
        public static string GetString450() { return " {0} users updated;"; }
        public static string GetString451() { return " 1 user updated;"; }
        public static string GetString452() { return ","; }
        public static string GetString453() { return "Sync run:{0}{1}{2}{3}{4}{5}"; }
        public static string GetString454() { return " {0} users added;"; }
        public static string GetString455() { return " 1 user added;"; }
        public static string GetString456() { return " {0} users removed;"; }
        public static string GetString457() { return " 1 user removed;"; }
        public static string GetString458() { return " {0} users reset;"; }
        public static string GetString459() { return " 1 user reset;"; }
        public static string GetString460() { return " {0} cards changed;"; }
        public static string GetString461() { return " 1 card changed;"; }
        public static string GetString462() { return " {0} licence plates changed;"; }
        public static string GetString463() { return " 1 licence plate changed;"; }
        public static string GetString464() { return "Sync run, written to AD:{0}{1}{2}"; }
        public static string GetString465() { return " {0} users;"; }
        public static string GetString466() { return " 1 user;"; }
        public static string GetString467() { return " cards of {0} users;"; }
        public static string GetString468() { return " cards of 1 user;"; }
        public static string GetString469() { return " licence plates of {0} users;"; }
        public static string GetString470() { return " licence plates of 1 user;"; }
        public static string GetString471() { return "Sync run: no changes"; }
        public static string GetString472() { return "Failed to update the cards of {0}: {1}"; }
        public static string GetString473() { return "Net2 field {0} has no valid boolean value from AD"; }
        public static string GetString474() { return "Linked fields of {0} written to AD"; }
        public static string GetString475() { return "Failed to write the linked fields of {0} to AD"; }
        public static string GetString476() { return "Length of AD attribute {0} unknown: 64 is used"; }
        public static string GetString477() { return "Value for AD attribute {0} is cut from '{1}' to '{2}'"; }
        public static string GetString478() { return "individual access level"; }
        public static string GetString479() { return "Access level '{0}' of {1} is restricted: it is replaced"; }
        public static string GetString480() { return " Net2: '"; }
        public static string GetString481() { return " AD: '"; }
        public static string GetString482() { return "Field {0} differs for {1}"; }
        public static string GetString483() { return "Fields {0} differ for {1}"; }
        public static string GetString484() { return "The photo of {0} is on the ignore list: it is not synced"; }
        public static string GetString485() { return "Photo of {0} {1}"; }
        public static string GetString486() { return "removed (none in AD)"; }
        public static string GetString487() { return "added (none in Net2)"; }
        public static string GetString488() { return "Photo of {0} changed"; }
        public static string GetString489() { return "AD user {0} has no cards but Net2 user {1} has: {2}"; }
        public static string GetString490() { return "Licence plate {0} comes from the card attribute while a licence plate attribute is set"; }
        public static string GetString491() { return " wanted by "; }
        public static string GetString492() { return " is in conflict with another user: not added"; }
        public static string GetString493() { return "Card {0} of {1} is stored anew"; }
        public static string GetString494() { return "New user {0} has no card, PIN or licence plate"; }
        public static string GetString495() { return "Card {0} added to {1}"; }
        public static string GetString496() { return "Card "; }
        public static string GetString497() { return " not added to "; }
        public static string GetString498() { return "Licence plate {0} added to {1}"; }
        public static string GetString499() { return "already in use"; }
        public static string GetString500() { return "Card "; }
        public static string GetString501() { return " cannot be added to "; }
        public static string GetString502() { return ": "; }
        public static string GetString503() { return "Card "; }
        public static string GetString504() { return " belongs to "; }
        public static string GetString505() { return ", who has no other cards"; }
        public static string GetString506() { return ", who also has:"; }
        public static string GetString507() { return "  card '"; }
        public static string GetString508() { return "Card "; }
        public static string GetString509() { return " belongs to a user that is not synced"; }
        public static string GetString510() { return "Licence plate or card "; }
        public static string GetString511() { return " is in conflict: "; }
        public static string GetString512() { return "{0} (user {1}) wants it"; }
        public static string GetString513() { return ", {0} (user {1}) has it"; }
        public static string GetString514() { return ", its owner is unknown"; }
        public static string GetString515() { return "already in use"; }
        public static string GetString516() { return "Card "; }
        public static string GetString517() { return "Card "; }
        public static string GetString518() { return ", who also has:"; }
        public static string GetString519() { return "{0} owns card {2} wanted by user {1}"; }
        public static string GetString520() { return "."; }
        public static string GetString521() { return ", {0} (user {1}) has it"; }
        public static string GetString522() { return ", its owner is unknown"; }
        public static string GetString523() { return "Licence plate {0} of {1} is shared with {2}"; }
        public static string GetString524() { return "{0} {1} wanted by {2} belongs to a deleted user: it is removed"; }
        public static string GetString525() { return "Card"; }
        public static string GetString526() { return "Licence plate"; }
        public static string GetString527() { return "{0} {1} of {3} is moved to {2}"; }
        public static string GetString528() { return "Removing card {0} (entered as {1})"; }
        public static string GetString529() { return "Removing {0} {1}"; }
        public static string GetString530() { return "card"; }
        public static string GetString531() { return "licence plate"; }
        public static string GetString532() { return "UserSyncEngine"; }
        public static string GetString533() { return "Card {0} is held by users {1} and {2}"; }
        public static string GetString534() { return "Card "; }
        public static string GetString535() { return " of "; }
        public static string GetString536() { return " is a caller ID: not synced to AD"; }
        public static string GetString537() { return " is not synced to AD: "; }
        public static string GetString538() { return "type {0} instead of {1}"; }
        public static string GetString539() { return "use_secure_ldap"; }
        public static string GetString540() { return "ignore_temp_access_levels"; }
        public static string GetString541() { return "ign_group_case"; }
        public static string GetString542() { return "send_error_report"; }
        public static string GetString543() { return "send_warning_report"; }
        public static string GetString544() { return "send_activity_report"; }
        public static string GetString545() { return "sleep_factor"; }
        public static string GetString546() { return "mail_report_hour"; }
        public static string GetString547() { return "mail_report_minute"; }
        public static string GetString548() { return "use_individual_access_levels"; }
        public static string GetString549() { return "individual_al_reuse_group_level"; }
        public static string GetString550() { return "sync_al_once"; }
        public static string GetString551() { return "sync_pin_once"; }
        public static string GetString552() { return "throttling_enabled"; }
        public static string GetString553() { return "remove_not_present_ad_users"; }
        public static string GetString554() { return "bar_not_present_ad_users"; }
        public static string GetString555() { return "False"; }
        public static string GetString556() { return "ignore_disabled_ad_users"; }
        public static string GetString557() { return "bar_disabled_ad_user"; }
        public static string GetString558() { return "purge_user"; }
        public static string GetString559() { return "barred_disabled_ad_users_department"; }
        public static string GetString560() { return "Barred_AD_Users"; }
        public static string GetString561() { return "barred_not_present_ad_users_department"; }
        public static string GetString562() { return "ad_users_department"; }
        public static string GetString563() { return "AD_Originated"; }
        public static string GetString564() { return "card_type"; }
        public static string GetString565() { return "check_hash_codes_only"; }
        public static string GetString566() { return "allow_space_as_sep_char"; }
        public static string GetString567() { return "allow_licence_plate_sharing"; }
        public static string GetString568() { return "use_fixed_sync_times"; }
        public static string GetString569() { return "fixed_time_{0}"; }
        public static string GetString570() { return "sync_timezone"; }
        public static string GetString571() { return "{0}_{1}"; }
        public static string GetString572() { return "syncCardsToAD"; }
        public static string GetString573() { return "Cards cannot be synced to AD while Mifare cards are expected"; }
        public static string GetString574() { return "ignore_users_department"; }
        public static string GetString575() { return "ignoreExpireDate"; }
        public static string GetString576() { return "use_nested_ad_groups"; }
        public static string GetString577() { return "sync_ad_photos"; }
        public static string GetString578() { return "enableISAsettings"; }
        public static string GetString579() { return "ad_photo_attr"; }
        public static string GetString580() { return "thumbnailPhoto"; }
        public static string GetString581() { return "ad_user_filter"; }
        public static string GetString582() { return "(objectClass=user)"; }
        public static string GetString583() { return "ad_users_root_OU"; }
        public static string GetString584() { return "net2_param_{0}"; }
        public static string GetString585() { return "AD_userfield_{0}"; }
        public static string GetString586() { return "AD_param_{0}"; }
        public static string GetString587() { return "net2_userfield_{0}"; }
        public static string GetString588() { return "ignore_image_md5sum_{0}"; }
        public static string GetString589() { return "ad_server"; }
        public static string GetString590() { return "localhost"; }
        public static string GetString591() { return "ad_user_name"; }
        public static string GetString592() { return "admin"; }
        public static string GetString593() { return "ad_password"; }
        public static string GetString594() { return "password"; }
        public static string GetString595() { return "sync_interval"; }
        public static string GetString596() { return "adconfigured"; }
        public static string GetString597() { return "net2_sync_key_field"; }
        public static string GetString598() { return "give_missing_card_warning"; }
        public static string GetString599() { return "net2_marker_field"; }
        public static string GetString600() { return "ad_cardno_attr"; }
        public static string GetString601() { return "ad_pin_attr"; }
        public static string GetString602() { return "ad_license_plate_attr"; }
        public static string GetString603() { return "ad_caller_id_attr"; }
        public static string GetString604() { return "card_expect_mifare"; }
        public static string GetString605() { return "card_expect_hex"; }
        public static string GetString606() { return "card_expect_bytes_swapped"; }
        public static string GetString607() { return "defaults_to_no_department"; }
        public static string GetString608() { return "groups_to_departments"; }
        public static string GetString609() { return "AD_department_attribute"; }
        public static string GetString610() { return "ad_failover_servers"; }
        public static string GetString611() { return "ad_sync_threads"; }
        public static string GetString612() { return "ad_sync_timeout"; }
        public static string GetString613() { return "alarm_user_default"; }
        public static string GetString614() { return "anti_passback_user_default"; }
        public static string GetString615() { return "ignore_alarmuser_field"; }
        public static string GetString616() { return "ignore_antipassback_field"; }
        public static string GetString617() { return "leading_zeros_cardsToAD"; }
        public static string GetString618() { return "ignore_lost_cards"; }
        public static string GetString619() { return "ignore_other_card_types"; }
        public static string GetString620() { return "Other card types are ignored: {0}"; }
        public static string GetString621() { return "Setting ignore_other_card_types not found: other card types are not ignored"; }
        public static string GetString622() { return "max_allowed_error_count"; }
        public static string GetString623() { return ", '"; }
        public static string GetString624() { return "' removed"; }
        public static string GetString625() { return "' added"; }
        public static string B() { return "Net2ADSyncServer"; }
        public static string BA() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.UserID > 0"; }
        public static string BB() { return " AND u."; }
        public static string BC() { return "%' ORDER BY CASE WHEN u."; }
        public static string BD() { return ", u.Active DESC, u.UserID"; }
        public static string BE() { return "Net2 user {0} has no AD account name: key {1} is used"; }
        public static string BF() { return "Inactive Net2 user {0} is removed: active user {1} has the same AD account name '{2}'"; }
        public static string BG() { return "Inactive Net2 user {0} is removed: its AD account name is taken"; }
        public static string BH() { return "SELECT UserID AS UserId, PIN FROM UsersEx WHERE PIN IS NOT NULL AND PIN <> ''"; }
        public static string BI() { return "Failed to load the PINs of the Net2 users: {0}"; }
        public static string BJ() { return "Failed to read the first Net2 department: "; }
        public static string BK() { return "The query returned no table"; }
        public static string BL() { return "true"; }
        public static string BM() { return "y"; }
        public static string BN() { return "t"; }
        public static string BO() { return "yyyy-MM-dd HH:mm:ss"; }
        public static string BP() { return " FROM AccessLevels"; }
        public static string BQ() { return " WHERE c.CardTypeID <> {0}"; }
        public static string BR() { return " AND c.LostCard = 0"; }
        public static string BS() { return "Failed to load the Net2 cards: {0}"; }
        public static string BT() { return "SELECT v.UserID, v.VehicleIndex FROM Vehicles v JOIN UsersEx u ON u.UserID = v.UserID ORDER BY v.UserID"; }
        public static string BU() { return "{0} licence plates of {1} users loaded"; }
        public static string BV() { return "<none>"; }
        public static string BW() { return "AD servers: {0}"; }
        public static string BX() { return "CN=Schema,CN=Configuration,"; }
        public static string BY() { return "(&(objectClass=attributeSchema)(lDAPDisplayName={0}))"; }
        public static string BZ() { return "No AD server is set"; }
        public static string Ba() { return " AND u.UserID > 1"; }
        public static string Bb() { return " LIKE '"; }
        public static string Bc() { return " IS NULL THEN 1 ELSE 0 END, u."; }
        public static string Bd() { return "Failed to load the synced Net2 users: "; }
        public static string Be() { return "Net2 users {0} and {1} have the same AD account name '{2}'"; }
        public static string Bf() { return "Net2 user {1} is removed: user {0} has the same AD account name '{2}'"; }
        public static string Bg() { return "#no-key-{0}#"; }
        public static string Bh() { return "PIN {0} is used by users {1} and {2}"; }
        public static string Bi() { return "SELECT DepartmentName FROM Departments ORDER BY DepartmentID"; }
        public static string Bj() { return "SELECT COUNT(*) AS Cnt FROM Departments"; }
        public static string Bk() { return "1"; }
        public static string Bl() { return "yes"; }
        public static string Bm() { return "on"; }
        public static string Bn() { return "x"; }
        public static string Bo() { return "UserRepository"; }
        public static string Bp() { return "SELECT c.CardNumber, c.CardTypeID, c.UserID FROM Cards c JOIN UsersEx u ON u.UserID = c.UserID"; }
        public static string Bq() { return " AND c.CardNumber IS NOT NULL"; }
        public static string Br() { return " ORDER BY c.UserID"; }
        public static string Bs() { return "{0} cards of {1} users loaded ({2} empty)"; }
        public static string Bt() { return "Failed to load the Net2 licence plates: {0}"; }
        public static string Bu() { return "UserCardLoader"; }
        public static string Bv() { return "AD search base '{0}', user '{1}', filter '{2}'"; }
        public static string Bw() { return ","; }
        public static string Bx() { return "rangeUpper"; }
        public static string By() { return "Failed to read the length of AD attribute "; }
        public static string Bz() { return "AD server {0} cannot be reached: {1}"; }
        public static string D() { return "SELECT Address, NumMessages FROM QueuedMessagesPerACU WHERE NumMessages > 0"; }
        public static string E() { return "NumMessages"; }
        public static string F() { return "TimezoneID"; }
        public static string G() { return "StartTime"; }
        public static string GetShortString24() { return ""; }
        public static string GetStringL() { return "'"; }
        public static string GetStringM() { return ""; }
        public static string H() { return "Day"; }
        public static string I() { return "The photo of user {0} is not a valid image: the user is added without it"; }
        public static string J() { return "Failed to add user {0}: {1}"; }
        public static string K() { return "licence"; }
        public static string L() { return "' to Net2: '"; }
        public static string M() { return ""; }
        public static string N() { return "SELECT CONVERT(varchar(40), HASHBYTES('SHA1', i.ImageData), 2) AS ImageDataHash, u.{0} AS SamAccountName FROM UsersEx u JOIN UserImages i ON i.UserID = u.UserID WHERE u.{1} LIKE '{2}%'"; }
        public static string O() { return "SELECT COUNT(*) AS Cnt"; }
        public static string P() { return "SELECT COUNT(*) AS Cnt FROM Timezones"; }
        public static string Q() { return "SELECT CONVERT(varchar(40), HASHBYTES('SHA1', ImageData), 2) AS ImageDataHash FROM UserImages WHERE UserID = {0}"; }
        public static string R() { return "FirstName"; }
        public static string S() { return "Surname"; }
        public static string T() { return "Extension"; }
        public static string U() { return "User field 1"; }
        public static string V() { return "User field 2"; }
        public static string W() { return "User field 3"; }
        public static string X() { return "User field 4"; }
        public static string Y() { return "User field 5"; }
        public static string Z() { return "User field 6"; }
        public static string aA() { return "User field 7"; }
        public static string aB() { return "User field 8"; }
        public static string aC() { return "User field 9"; }
        public static string aD() { return "User field 10"; }
        public static string aE() { return "User field 11"; }
        public static string aF() { return "User field 12"; }
        public static string aG() { return "User field 13"; }
        public static string aH() { return "User field 14"; }
        public static string aI() { return "Failed to remove Net2 user {0}: {1}"; }
        public static string aJ() { return "Failed to delete card or licence plate {0}: {1}"; }
        public static string aK() { return "Failed to add card {0} to user {1}: {2}"; }
        public static string aL() { return "Failed to read the id of the new department '{0}': {1}"; }
        public static string aM() { return "' is too long and is cut to '"; }
        public static string aN() { return "Department '{0}' is not in Net2: it is created"; }
        public static string aO() { return "`"; }
        public static string aP() { return "Failed to find a Net2 department: "; }
        public static string aQ() { return "Failed to load the Net2 departments: "; }
        public static string aR() { return "SELECT AccessLevelID, AccessLevelName"; }
        public static string aS() { return "Failed to load the derived access levels: "; }
        public static string aT() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE AccessLevelID = {0}"; }
        public static string aU() { return "SELECT AccessLevelName"; }
        public static string aV() { return "Failed to load the Net2 access levels: "; }
        public static string aW() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.UserID IN (SELECT UserID FROM Cards WHERE CAST(CardNumber AS varchar(20)) = '{0}' UNION SELECT UserID FROM Vehicles WHERE VehicleIndex = '{0}')"; }
        public static string aX() { return "': "; }
        public static string aY() { return "Failed to find the owner of card number '"; }
        public static string aZ() { return "Failed to read Net2 user {0}: {1}"; }
        public static string aa() { return "Field8_50"; }
        public static string ab() { return "Field9_50"; }
        public static string ac() { return "Field10_50"; }
        public static string ad() { return "Field11_50"; }
        public static string ae() { return "Field12_50"; }
        public static string af() { return "Field13_Memo"; }
        public static string ag() { return "Field14_50"; }
        public static string ah() { return "SELECT FieldID, Name FROM CustomFieldNames"; }
        public static string ai() { return "Failed to delete timezone {0}: {1}"; }
        public static string aj() { return "Failed to mark card {0} as lost: {1}"; }
        public static string ak() { return "Failed to create department '{0}': {1}"; }
        public static string al() { return "Department name '"; }
        public static string am() { return "Quote replaced in department name: "; }
        public static string an() { return "_"; }
        public static string ao() { return "SELECT DepartmentID, DepartmentName FROM Departments WHERE DepartmentName LIKE '{0}'"; }
        public static string ap() { return "SELECT DepartmentID, DepartmentName FROM Departments"; }
        public static string aq() { return "A Net2 department without id or name was found"; }
        public static string ar() { return " WHERE AccessLevelName LIKE '{0}%' ORDER BY AccessLevelID"; }
        public static string @as() { return "."; }
        public static string at() { return "Failed to count the users of an access level: "; }
        public static string au() { return " ORDER BY AccessLevelName"; }
        public static string av() { return "A Net2 access level without a name was found"; }
        public static string aw() { return "Failed to find the owner of card '"; }
        public static string ax() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.UserID IN (SELECT UserID FROM Cards WHERE CAST(CardNumber AS varchar(20)) = '{0}' UNION SELECT UserID FROM Vehicles WHERE VehicleIndex = '{0}')"; }
        public static string ay() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.UserID = {0}"; }
        public static string az() { return "Failed to count the users of an access level: "; }
        public static string b() { return "Net2ADSyncService"; }
        public static string bA() { return "No AD server can be reached: {0}"; }
        public static string bB() { return "AD query time-out: {0} minutes"; }
        public static string bC() { return "{0} AD users found{1}"; }
        public static string bD() { return " (1 of them disabled)"; }
        public static string bE() { return "(&(objectClass=user)(sAMAccountName={0}))"; }
        public static string bF() { return "Values not written to AD user {0}:"; }
        public static string bG() { return "Net2 access level '{0}'"; }
        public static string bH() { return "Switched to AD server {0}"; }
        public static string bI() { return "AD group name '{0}' is cut to '{1}'"; }
        public static string bJ() { return "AD group '{0}'"; }
        public static string bK() { return "AD user {0} has an empty group name"; }
        public static string bL() { return "IntoAccess"; }
        public static string bM() { return "LastActiveADServer.txt"; }
        public static string bN() { return "Value '{0}' is longer than the linked Net2 fields together: it is cut"; }
        public static string bO() { return "AD attribute '{0}' linked to Net2 field '{1}' is not read"; }
        public static string bP() { return "'{0}' is no valid boolean: {1} is used for Net2 field {2}"; }
        public static string bQ() { return "Net2 field {0} of type {1} cannot take this value"; }
        public static string bR() { return "Value for Net2 field {0} is cut: '{1}'"; }
        public static string bS() { return "'{0}' is no valid boolean for Net2 field {1}"; }
        public static string bT() { return "Net2 field {0} does not exist"; }
        public static string bU() { return "UserInfoMapper"; }
        public static string bV() { return "** Not Used **"; }
        public static string ba() { return "AD query threads: {0}"; }
        public static string bb() { return "The AD query was aborted: the users are not synced"; }
        public static string bc() { return " ({0} of them disabled)"; }
        public static string bd() { return "Failed to read the users from AD: {0}"; }
        public static string be() { return "Failed to update AD user {0}: {1}"; }
        public static string bf() { return "  {0} = '{1}'"; }
        public static string bg() { return "Access level '{0}' is listed twice"; }
        public static string bh() { return "Failed to save the active AD server: {0}"; }
        public static string bi() { return "AD group names '{0}' are the same in their first 50 characters"; }
        public static string bj() { return "AD user {0} is in no group"; }
        public static string bk() { return "AD user {0} is in group '{1}'"; }
        public static string bl() { return "ADDirectoryConnector"; }
        public static string bm() { return "AD_SYNCED"; }
        public static string bn() { return "Value {0} cannot be split over several Net2 fields"; }
        public static string bo() { return "Value for Net2 field {0} is cut: '{1}'"; }
        public static string bp() { return "Net2 field {0} of type {1} cannot take a string"; }
        public static string bq() { return "Binary AD value written as hex to Net2 field {0}"; }
        public static string br() { return "Binary AD value read as boolean for Net2 field {0}"; }
        public static string bs() { return "Value of unknown type for Net2 field {0}"; }
        public static string bt() { return "Failed to set a Net2 field: {0}"; }
        public static string c() { return "Failed to revoke the temporary access of user {0} on {1}"; }
        public static string d() { return "Address"; }
        public static string e() { return "SELECT t.TimezoneID, t.Name, s.StartTime, s.EndTime, s.Day FROM Timezones t JOIN TimeSlots s ON s.TimezoneID = t.TimezoneID WHERE t.Name LIKE '{0}' ORDER BY t.TimezoneID, s.Day"; }
        public static string f() { return "Name"; }
        public static string g() { return "EndTime"; }
        public static string h() { return "Failed to load the Net2 timezones: {0}"; }
        public static string i() { return "Failed to add card {0} (type {1}) to user {2}: {3}"; }
        public static string j() { return "The photo of {0} cannot be read: {1}"; }
        public static string k() { return "Failed to add user '"; }
        public static string l() { return "'"; }
        public static string m() { return "Failed to update user '"; }
        public static string n() { return "Failed to load the photo hashes of the Net2 users: "; }
        public static string o() { return "Failed to count the Net2 access levels: "; }
        public static string p() { return "Failed to count the Net2 timezones: "; }
        public static string q() { return "Failed to load the photo hash of a Net2 user: "; }
        public static string r() { return "MiddleName"; }
        public static string s() { return "Telephone"; }
        public static string t() { return "Field1_100"; }
        public static string u() { return "Field2_100"; }
        public static string v() { return "Field3_50"; }
        public static string w() { return "Field4_50"; }
        public static string x() { return "Field5_50"; }
        public static string y() { return "Field6_50"; }
        public static string z() { return "Field7_50"; }
    }
}
