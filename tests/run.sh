#!/usr/bin/env bash
# Builds, starts on a fresh database and checks each job of the Shop Category Data page with curl.
cd "$(dirname "$0")/.."
U=http://127.0.0.1:8080
J=run/cookies
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }
stop() { kill $(cat run/mono.pid run/nginx.pid 2>/dev/null) $(cat /run/mysqld/mysqld.pid 2>/dev/null) 2>/dev/null; }
trap stop EXIT
service mariadb start > /dev/null
mysql -e "DROP DATABASE IF EXISTS selsarex"
bash start.sh || exit 1
rm -f $J
get() { curl -s -c $J -b $J "$U/$1" > run/page.html; }
# postback of run/page.html to $1 with its own __VIEWSTATE and __EVENTVALIDATION, then the fields that follow
post() {
    local vs=$(grep -o 'id="__VIEWSTATE" value="[^"]*"' run/page.html | cut -d'"' -f4)
    local ev=$(grep -o 'id="__EVENTVALIDATION" value="[^"]*"' run/page.html | cut -d'"' -f4)
    local url=$1; shift
    curl -s -c $J -b $J --data-urlencode "__VIEWSTATE=$vs" --data-urlencode "__EVENTVALIDATION=$ev" "$@" "$U/$url" > run/page.tmp
    mv run/page.tmp run/page.html
}
rows() { grep -o '<td class="smalltext">[^<]*</td>' run/page.html | sed 's/<[^>]*>//g' | tr '\n' ' '; }
link() { grep -o "delete $1 ? ')) window.location='ShopCategoryData.aspx?act=d&CatId=[0-9]*" run/page.html | sed 's/.*CatId=//'; }
P=Preferences/ShopCategoryData.aspx

check "gate sends the visitor to Login.aspx" \
    '[ "$(curl -s -o /dev/null -w "%{redirect_url}" $U/$P)" = "$U/Login.aspx" ]'

mysql selsarex -e "INSERT INTO shopcategoryinfo VALUES (4, 'Retired', 1);
    INSERT INTO shopcategorydata VALUES (1, 1, 'Rice', 0, 0), (2, 2, 'Pens', 0, 0), (2, 3, 'Gone', 0, 1);"
get Login.aspx
post Login.aspx -d txtStaffID=7 -d btnLogin=Sign
get "$P?Cat=2"
check "view lists Cat=2's rows, not deleted ones, and offers no deleted category" \
    '[ "$(rows)" = "Pens " ] && grep -q "selected=\"selected\" value=\"2\"" run/page.html && ! grep -q Retired run/page.html'
post "$P?Cat=2" -d ddlShopCat=1 -d __EVENTTARGET=ddlShopCat
check "choosing another category posts back and lists its rows" \
    'grep -q "__doPostBack(.*ddlShopCat" run/page.html && [ "$(rows)" = "Rice " ]'

post "$P?Cat=2" -d ddlShopCat=2 -d txtShopCatName=Ink -d btnAddShopCatName=Add
post "$P?Cat=2" -d ddlShopCat=2 -d txtShopCatName=Tape -d btnAddShopCatName=Add
check "add stores both names with the next IDs" '[ "$(rows)" = "Pens Ink Tape " ] && [ $(link Tape) = $(($(link Ink) + 1)) ]'
post "$P?Cat=2" -d ddlShopCat=2 -d txtShopCatName= -d btnAddShopCatName=Add
post "$P?Cat=2" -d ddlShopCat=2 -d txtShopCatName=%20%20 -d btnAddShopCatName=Add
check "an empty name, or one of spaces, adds nothing" '[ "$(rows)" = "Pens Ink Tape " ]'

get "$P?act=d&CatId=$(link Ink)"
get "$P?Cat=2"
check "delete takes the row out of the list" '[ "$(rows)" = "Pens Tape " ]'
post "$P?Cat=2" -d ddlShopCat=2 --data-urlencode "txtShopCatName=Kids' Toys" -d btnAddShopCatName=Add
check "a name with a quote shows as typed and keeps its delete script whole" \
    'grep -q ">Kids&#39; Toys</td>" run/page.html && [ -n "$(link "Kids\\\\u0027 Toys")" ]'
check "the page gives its database connection back" \
    '[ $(mysql -N -e "SELECT COUNT(*) FROM information_schema.processlist WHERE user = \"selsarex\"") -le 1 ]'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
