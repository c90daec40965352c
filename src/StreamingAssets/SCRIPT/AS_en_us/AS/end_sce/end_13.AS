Ending 13
end()
